/*
 * Base for timed status effects driven by repeated Tick calls. The first Tick calls onApply. Each
 * Tick then counts duration down and elapsed up, and calls onDuration while time remains. Once
 * duration goes negative, onEnd runs and delete is set. A duration of FOREVER (-666) skips the
 * countdown and never ends.
 */
using UnityEngine;

public class Effect : DogCommon.Attributable
{
    public bool start = false;
    public Mob m;
    public bool delete = false;
    public float duration = FOREVER;
    public float startDuration = FOREVER;
    public bool forever = false;
    public float elapsed = 0f;
    public string description = "effect";
    public int type = 0;
    public static int CriticalEffect = 0;

    public static float FOREVER = -666;

    public void setDuration(float d)
    {
        this.duration = d;
        this.startDuration = d;
    }
    public void Tick()
    {

        if (!start)
        {
            onApply();
            start = true;
        }

        if (this.duration != Effect.FOREVER)
        {
            duration -= Time.deltaTime;
        }

        elapsed += Time.deltaTime;

        // A FOREVER effect never reaches onDuration, since -666 is not positive; only onApply
        // runs.
        if (duration > 0)
        {
            onDuration();
        }
        
        if (duration < 0 && duration != FOREVER)
        {
            onEnd();
            delete = true;
        }
    }

    public virtual void onApply()
    {
        
    }
    public virtual void onDuration()
    {
        
    }
    public virtual void onEnd()
    {
        
    }

}
