/*
 * Each physics step, while the dog is in range, drains smarts with clamping at zero, and calls
 * scareBalthazar once smarts fall below 0.1. The base hook is empty, so subclasses supply the
 * reaction.
 */
using UnityEngine;

public class Scare : SmartsObject {
    public float smartsDrainRate;
    // Use this for initialization
    public override void Start() {
        base.Start();
    }


    public virtual void FixedUpdate()
    {
        float distance = getDistanceFromBalthazar();
        if (isInRange())
        {
            drainSmarts(distance);
            if(b.smarts < 0.1)
            {
                scareBalthazar(distance);
            }
           
        }
    }

    public virtual void scareBalthazar(float v)
    {
        
    }
	
    public virtual void drainSmarts(float distance)
    {
        if ((b.smarts-smartsDrainRate) > 0f)
        {
            b.smarts -= smartsDrainRate;
        }
        else
        {
            b.smarts = 0f;
        }
    }
    
}
