/*
 * Cutscene mixing Dustin's lines with a whine from Balthazar. Both are registered as participants,
 * so the scene waits for both their effect lists to empty before Dustin heads to SixthDestination.
 */
using UnityEngine;

public class ScareTutorialScene : Cutscene
{
    public ScareTutorialScene()
    {
    }

    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("SixthDestination").transform.position);
    }

    public override void initializeScene()
    {
        base.initializeScene();
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());


        d.applyEffect(new ThoughtFloatingTextEvent("Whoa! There is a...", 2, 0, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Vacuum cleaner below...", 2, 2, dColor, true));
        // Applied to Balthazar, so he stays an unfinished participant until this thought expires.
        b.applyEffect(new ThoughtFloatingTextEvent("<whine> <whine>", 2, 4, Color.white, true)); 
        d.applyEffect(new ThoughtFloatingTextEvent("You can get past it.", 2, 6, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Use your fear to jump further!", 2, 8, dColor, true));
    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }
}
