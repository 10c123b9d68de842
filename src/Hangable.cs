/*
 * Attraction with empty jump-off hooks that hanging objects override.
 */
using UnityEngine;

public class Hangable : Attraction
{
    public virtual void jumpOffHorizontally(float moveDir)
    {

    }

    public virtual void jumpOffVertically(float moveDir)
    {

    }

}
