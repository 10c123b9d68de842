/*
 * Cutscene with four short Dustin thought lines. Base initializeScene freezes the player and
 * disables camera following; base endScene restores both. The override then sends Dustin to
 * SeventhDestination.
 */
using UnityEngine;

public class ScareTimingTutorialScene : Cutscene
{
    public ScareTimingTutorialScene()
    {
    }

    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("SeventhDestination").transform.position);
    }

    public override void initializeScene()
    {
        // Runs first so d and b exist before effects are applied to them.
        base.initializeScene();
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());


        d.applyEffect(new ThoughtFloatingTextEvent("Marvelous!", 1, 0, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Go for the fridge!", 1, 1, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Just remember...", 2, 2, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Use your smarts well Balthazar! ", 3, 4, dColor, true));            
    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }
}
