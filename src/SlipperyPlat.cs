/*
 * A component with empty Start and Update that adds no behaviour.
 */
using UnityEngine;
public class SlipperyPlat : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
	}
}
