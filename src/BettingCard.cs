/*
 * A single betting card holding a fixed multiplier and a used flag; GetAppliedPoints scales points
 * by the multiplier, so 100 points on a 1.5 card gives 150.
 */
using UnityEngine;

public class BettingCard
{
    private float m_resultValue;

    public bool IsUsed { get; private set; }

    public BettingCard( float resultValue )
    {
        m_resultValue = resultValue;

        Initialize();
    }

    public void Initialize()
    {
        IsUsed = false;
    }

    public void Use()
    {
        IsUsed = true;
    }

    public float GetResultValue()
    {
        return m_resultValue;
    }

    public float GetAppliedPoints( float currentPoints )
    {
        return currentPoints * m_resultValue;
    }
}
