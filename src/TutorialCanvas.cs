/*
 * Records the tutorial it is asked to run and activates its GameObject. GetTutorialType returns
 * that type until the next DoTutorial.
 */
using UnityEngine;

/// <summary>The canvas a tutorial runs on.</summary>
[RequireComponent(typeof(Canvas))]
public class TutorialCanvas : MonoBehaviour
{
    private TutorialType m_tutorialType;

    public void DoTutorial(TutorialType type)
    {
        m_tutorialType = type;
        gameObject.SetActive(true);
    }

    public TutorialType GetTutorialType()
    {
        return m_tutorialType;
    }
}
