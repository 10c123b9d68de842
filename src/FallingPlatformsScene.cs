/*
 * Cutscene that freezes Balthazar, registers both characters as participants and queues two
 * thought lines from Dustin. When all their effects end or the player skips, Dustin walks to
 * ThirdDestination.
 */
using UnityEngine;

public class FallingPlatformsScene : Cutscene
{
    public FallingPlatformsScene()
    {
    }

    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("ThirdDestination").transform.position);
    }

    public override void initializeScene()
    {
        base.initializeScene();
        // Cutscene calls initializeScene only once, so each character is added to participants
        // once.
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());

        d.applyEffect(new ThoughtFloatingTextEvent("We've got some floating tables ahead.", 3, 0, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("They don't seem very stable.", 2, 3, dColor, true));

    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }
}
