/*
 * Player state: the level starts at 1, SetTutorialInfos replaces the tutorial list by reference,
 * and AddReward sums material counts per data id.
 */
using System.Collections.Generic;
using DCCore.Network;
using PelbeLor.Library;

/// <summary>The player: tutorial states, level and the materials held.</summary>
public class UserManager : TMonoSingleton<UserManager>
{
    private readonly Dictionary<uint, uint> m_materials = new Dictionary<uint, uint>();

    public List<TutorialInfo> TutorialInfos { get; private set; }

    public int Level { get; private set; }

    public override void Initialize()
    {
        TutorialInfos = new List<TutorialInfo>();
        Level = 1;
    }

    public void SetTutorialInfos(List<TutorialInfo> tutorialInfos)
    {
        TutorialInfos = tutorialInfos;
    }

    public void AddReward(MaterialInfo material)
    {
        uint count;
        // A missing id leaves count at 0, so a first reward of 5 stores 5 and a second reward of 3
        // makes 8.
        m_materials.TryGetValue(material.dataId, out count);
        m_materials[material.dataId] = count + material.count;
    }
}
