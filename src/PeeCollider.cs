/*
 * Tracks whether the dog's pee trigger overlaps a hydrant tagged Checkpoint, and sets
 * BalthazarController's atCheckpoint and checkpoint so the jump key pees there.
 */
using UnityEngine;

public class PeeCollider : MonoBehaviour
{
    BalthazarController b;

    private void Start()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Hydrants already used as checkpoints are ignored on entry.
        if(other.gameObject.tag=="Checkpoint" && !other.GetComponent<Hydrant>().checkPoint)
        {
            b.atCheckpoint = true;
            b.checkpoint = other.gameObject;
            other.GetComponent<Hydrant>().startAnimatingPeePossibility();
        }


    }

    public void OnTriggerExit2D(Collider2D other)
    {
        // Exit applies to any Checkpoint hydrant, so leaving a used one also clears atCheckpoint.
        if (other.gameObject.tag == "Checkpoint")
        {
            other.GetComponent<Hydrant>().stopAnimatingPeePossibility();
            b.atCheckpoint = false;
            b.checkpoint = other.gameObject;
        }
    }
}
