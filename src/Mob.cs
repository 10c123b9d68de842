using DogCommon;
using System.Collections.Generic;
using UnityEngine;

public class Mob : AttributableScript
{

    public bool draggable; // Some mobs cannot be dragged around, e.g a stationary person
    public bool frozen;

    public Animator a;
    public List<Effect> activeEffects;

    public Mob()
    {
        activeEffects = new List<Effect>();
    }


    public void clearThoughts()
    {
        foreach (Effect e in activeEffects)
        {

            if (e.description == "thought")
            {
                e.onEnd();
                e.delete = true;
            }

        }
    }

    /* How the player can interact with the object in the Game.
     */
    public virtual void interact()
    {

    }


    /* Passes Time to all effects and removes all which are done
     */
    public void processEffects()
    {
        for (int i = activeEffects.Count - 1; i >= 0; i--)
        {
            activeEffects[i].Tick();
            if (activeEffects[i].delete)
            {
                activeEffects.RemoveAt(i);
            }
        }
    }



    /* Res few things that need doing for normal mobs
     */
    public virtual void die()
    {
    }

    /* Apply an Effect
     */
    public void applyEffect(Effect e)
    {
        e.m = this;
        activeEffects.Add(e);
    }

    public void removeEffect(Effect e)
    {
        if (activeEffects.Contains(e))
        {
            e.delete = true;
            e.onEnd();
        }
    }


}
