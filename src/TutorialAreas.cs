/*
 * Logs its GameObject's name whenever a 2D collider enters its trigger; the other callbacks do
 * nothing.
 */
using UnityEngine;
public class TutorialAreas : MonoBehaviour {

	void Start () {
	
	}

    public void OnTriggerExit2D(Collider2D collision)
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(this.gameObject.name);
    }

    void Update () {
	
	}
}
