/*
 * While the object named "Balthazar" is inside this trigger, the "HelpText" Text is enabled, shows
 * HelpText and pulses its alpha; leaving the trigger hides it.
 */
using UnityEngine.UI;
using UnityEngine;
using DogCommon;

public class HelpBottomScript : MonoBehaviour {

    public string HelpText = "test";

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            Color c = GameObject.Find("HelpText").GetComponent<Text>().color;
            // Alpha swings between 0.45 and 0.95, with one cycle about every 1.26 seconds.
            c.a =  .7f + Mathf.Sin(Time.time * 5) / 4;
            GameObject.Find("HelpText").GetComponent<Text>().color = c;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            GameObject.Find("HelpText").GetComponent<Text>().enabled = false;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            // The text is set only on entry, so the last trigger entered decides what shows.
            GameObject.Find("HelpText").GetComponent<Text>().enabled = true;
            GameObject.Find("HelpText").GetComponent<Text>().text = HelpText;
        }
    }

	
	void Update ()
    {
        
		
	}
}
