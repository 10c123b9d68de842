/*
 * Sets m.frozen on the first tick and clears it when the duration runs out.
 */
using UnityEngine;

class FreezeEffect : Effect
{
    public FreezeEffect(float d) 
    {
        this.duration = d;
    }

    public override void onApply()
    {
        m.frozen = true;
    }

    public override void onEnd()
    {
        m.frozen = false;
    }
}
