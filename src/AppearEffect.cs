/*
 * Fades m's sprite in by raising its alpha each tick by deltaTime over the remaining duration, or
 * by 0.1 when none remains. Because Tick shrinks duration, the steps grow: 0.5 s left with
 * deltaTime 0.02 adds 0.04.
 */
using DogCommon;
using UnityEngine;

public class AppearEffect : Effect {

    public AppearEffect(float d)
    {
        duration = d;
    }

    public override void onDuration()
    {
        Color temp = m.gameObject.GetComponent<SpriteRenderer>().color;
        float alphaStep =  0f;
        
        if (duration > 0)
        {
            alphaStep = Time.deltaTime / duration;
        }
        else
        {
            alphaStep = 0.1f;
        }
        temp.a = temp.a + alphaStep;
        m.gameObject.GetComponent<SpriteRenderer>().color = temp;

    }
}
