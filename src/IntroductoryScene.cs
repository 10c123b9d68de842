/*
 * Opening cutscene. Balthazar is frozen, Dustin greets him with three thought lines and Balthazar
 * answers. The scene ends when every participant's effects have run out or the player skips, and
 * then Dustin walks to FirstDestination.
 */
using UnityEngine;

public class IntroductoryScene : Cutscene
{
    public IntroductoryScene()
    {
    }

    public override void endScene()
    {
        base.endScene();
        d.travelTo(GameObject.Find("FirstDestination").transform.position);
    }

    public override void initializeScene()
    {
        base.initializeScene();
        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        participants.Add(GameObject.Find("Dustin").GetComponent<Dustin>());


        d.applyEffect(new ThoughtFloatingTextEvent("Balthazar! Wonderful to see you!", 2, 0, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("Gooooooood boy!", 2, 2, dColor, true));
        d.applyEffect(new ThoughtFloatingTextEvent("I need your help. Come quickly!", 3, 4, dColor, true));
        // Balthazar's reply is also an effect, so the scene lasts until it expires as well.
        b.applyEffect(new ThoughtFloatingTextEvent("Woof!", 1, 8, Color.white, true));


    }

    public override void ProcessScene()
    {
        base.ProcessScene();

    }
}
