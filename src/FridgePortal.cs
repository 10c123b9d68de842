/*
 * Opens the fridge once the dog comes close, then shows a spinning portal and the victory button.
 * FixedUpdate fires the Opening trigger a single time when the squared distance drops under 5.
 * Update then brightens the light each frame until the animator reaches the Open state. At that
 * point it shows the whirl, resets the light to 4 and clears open so the ramp stops. From then on,
 * whirlInitialized drives the spin, a pulsing light and the enabling of the button parts every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class FridgePortal : MonoBehaviour
{
    private bool open = false;
    private bool whirlInitialized = false;
    // Use this for initialization
    void Start()
    {

    }

    public float getSquaredDistanceFromBalthazar()
    {
        Vector3 b = GameObject.Find("Balthazar").transform.position;
        // Returns the squared distance, so the 5 in FixedUpdate is a radius of about 2.24 units.
        return (transform.position - b).sqrMagnitude;
    }

    void FixedUpdate()
    {

        if (this.getSquaredDistanceFromBalthazar() < 5f &&  (open == false) && !whirlInitialized)
        {
            GetComponent<Animator>().SetTrigger("Opening");
            open = true;
        }

    }

    void Update()
    {
        if (open)
        {
            GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity += 0.01f;
        }
        if (open && !whirlInitialized){
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Open"))
            {
                GameObject.Find("FridgePortalWhirl").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity = 4f;
                whirlInitialized = true;
                open = false;
            }
        }
        if (whirlInitialized)
        {
            GameObject.Find("FridgePortalWhirl").transform.Rotate(new Vector3(0f, 0f, 1f));
            // The absolute sine keeps the intensity between 2 and 5, peaking about every 1.57
            // seconds.
            GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity = (2f + 3f * Mathf.Abs(Mathf.Sin(Time.time * 2)));
            GameObject.Find("ButtonText").GetComponent<Text>().enabled = true;
            GameObject.Find("VictoryButton").GetComponent<Button>().enabled = true;
            GameObject.Find("VictoryButton").GetComponent<Shadow>().enabled = true;
            GameObject.Find("VictoryButton").GetComponent<Outline>().enabled = true;
            GameObject.Find("VictoryButton").GetComponent<Image>().enabled = true;
        }
    }




}
