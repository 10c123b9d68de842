/*
 * Cutscene with two Dustin lines and one from Balthazar. Ending it runs the base cleanup, then
 * sends Dustin to FifthDestination, which Dustin.Update walks toward each frame.
 */
using UnityEngine;

public class ToyRopeDoubleJumpScene : Cutscene
{
    public ToyRopeDoubleJumpScene()
    {
    }

    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("FifthDestination").transform.position);
    }

    public override void initializeScene()
    {
        // Fills b and d before they are used below.
        base.initializeScene();
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());


        d.applyEffect(new ThoughtFloatingTextEvent("You can fly boy!", 2, 0, dColor, true));
        b.applyEffect(new ThoughtFloatingTextEvent("Woof! Yap!", 2, 2, Color.white, true)); 
        d.applyEffect(new ThoughtFloatingTextEvent("I feel weaker every second. Hurry!", 3, 4, dColor, true));    
    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }

}
