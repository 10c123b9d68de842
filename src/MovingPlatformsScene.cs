/*
 * Cutscene with five Dustin thought lines and a reply from Balthazar. When every participant's
 * activeEffects list is empty, or the jump key has been held long enough to push skipScene past 2,
 * Dustin walks to SecondDestination.
 */
using UnityEngine;

public class MovingPlatformsScene : Cutscene
{
    public MovingPlatformsScene()
    {
    }

    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("SecondDestination").transform.position);
    }

    public override void initializeScene()
    {
        // The base call must come first: it fills b and d, which the applyEffect calls below use.
        base.initializeScene();
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());

        d.applyEffect(new ThoughtFloatingTextEvent("I don't have much time left.", 2, 0, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("You must get inside the fridge.", 3, 2, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Just as you have always wanted!", 3, 5, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Remember how I trained you to jump on a sofa? ", 3, 8, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("There are some moving ones ahead. Come!", 3, 11, dColor, true));
        // The bark is Balthazar's own effect and keeps him a busy participant until it ends.
        b.applyEffect(new ThoughtFloatingTextEvent("Woof! Woof!", 1, 14, Color.white, true));
    }

    public override void ProcessScene()
    {
        base.ProcessScene();

    }
}
