/*
 * Holds the user's active buffs in one list that callers read through BuffList; adding allows
 * duplicates, and RemoveBuff drops only the first matching entry.
 */
using System.Collections.Generic;
using DCCore.Logic;
using DCCore.Network;

public class UserBuffBag
{
    public List<BuffInfo> BuffList { get; private set; }

    public UserBuffBag()
    {
        BuffList = new List<BuffInfo>();
    }

    public void AddBuff(BuffInfo buff)
    {
       BuffList.Add(buff);
    }

    public void AddBuffList(List<BuffInfo> buffList)
    {
        BuffList.AddRange(buffList);
    }

    public void RemoveBuff(BuffInfo buff)
    {
        BuffList.Remove(buff);
    }

    public void Clear()
    {
        BuffList.Clear();
    }
}
