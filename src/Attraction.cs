/*
 * Each physics step drains the dog's smarts while it is in range and, once smarts fall below 0.1,
 * calls attractBalthazar, which sets wasInRange. When the dog later leaves range,
 * reverseAttraction runs once and the flag clears. Subclasses supply the pull and its reversal by
 * overriding these two hooks.
 */
using UnityEngine;

public class Attraction : SmartsObject
{
    public float smartsDrainRate;
    public bool wasInRange = false;
    public override void Start()
    {
        base.Start();
    }

    public virtual void FixedUpdate()
    {
        float distance = getDistanceFromBalthazar();
        if (isInRange())
        {
            drainSmarts(distance);
            if (b.smarts < 0.1)
            {
                attractBalthazar(distance);
            }
        }
        else
        {
            if (wasInRange)
            {
                reverseAttraction();
                wasInRange = false;
            }
        }
    }

    public virtual void reverseAttraction()
    {
    }

    public void drainSmarts(float d)
    {
        // Clamps at zero: with smarts 0.05 and a rate of 0.1, smarts become 0, never negative.
        if ((b.smarts - smartsDrainRate) > 0f)
        {
            b.smarts -= smartsDrainRate;
        } else
        {
            b.smarts = 0f;
        }
    }

    public virtual void attractBalthazar(float d)
    {
        wasInRange = true;
    }

}
