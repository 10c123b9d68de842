/*
 * Checkpoint hydrant. peeOnCheckPoint marks it active, swaps its sprite, lights its HydrantLight
 * child and records it as GameLoop's last checkpoint; after that, Update spins the HydrantBone
 * child every frame. The start and stop animating methods show or hide the bone and swap sprites
 * to hint that peeing is possible. They only act while the hydrant is not yet a checkpoint, so an
 * activated hydrant keeps its look.
 */
using UnityEngine;

public class Hydrant : MonoBehaviour
{
    public bool checkPoint = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (checkPoint)
        {
            // Children are matched by exact name, so a renamed HydrantBone child stops spinning
            // without any error.
            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name == "HydrantBone")
                {
                    child.Rotate(0f,0f,1f);
                }
            }
        }
    }

    public void peeOnCheckPoint()
    {
        checkPoint = true;
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/Hydrant/statechange");
        GameObject.Find("GameLoop").GetComponent<GameLoop>().lastCheckPoint = this;

        foreach(Transform child in this.transform){
            if(child.gameObject.name == "HydrantLight")
            {
                child.gameObject.GetComponent<Light>().intensity = 3f;
            }
        }
    }

	internal void startAnimatingPeePossibility() {
		if (!checkPoint) {
			GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("Sprites/Devices/Hydrant/hydrant");
			foreach (Transform child in this.transform) {
				if (child.gameObject.name == "HydrantBone") {
					child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
		}
	}

	public void stopAnimatingPeePossibility() {
		if (!checkPoint) {
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/Hydrant/hydrant_simple");
			foreach (Transform child in this.transform) {
				if (child.gameObject.name == "HydrantBone") {
					child.gameObject.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}
}
