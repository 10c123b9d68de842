/*
 * Cutscene that, once initialized, adds the dog and Dustin as participants and queues two raised
 * thought bubbles on d; when it ends, d is sent to travel to the FourthDestination object.
 */
using UnityEngine;

public class ToyRopeScene : Cutscene
{
    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("FourthDestination").transform.position);

    }

    public override void initializeScene()
    {
        base.initializeScene();
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());
        d.applyEffect(new ThoughtFloatingTextEvent("You're doing fantastic! ", 2, 0, dColor, true));
        // The 2-second delay matches the first bubble's 2-second display time, so the two lines
        // show one after the other.
        d.applyEffect(new ThoughtFloatingTextEvent("Now go get the rope. ", 2, 2, dColor, true));
    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }

}
