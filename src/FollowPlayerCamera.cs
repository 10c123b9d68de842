/*
 * Eases the camera toward Balthazar each physics step and clamps it against GameLoop's groundLevel
 * and leftBarrier.
 */
using UnityEngine;

public class FollowPlayerCamera : MonoBehaviour
{
    private float distanceToPlane = -10;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Vector3 playerPosition = GameObject.Find("Balthazar").transform.position;
        playerPosition.z = distanceToPlane;
        Vector3 offset = this.transform.position - playerPosition;

        // Moves one tenth of the remaining gap per step: camera x 10 with the player at 0 gives 9,
        // then 8.1.
        this.transform.position -= offset*0.1f;
        if(this.transform.position.y < GameObject.Find("GameLoop").GetComponent<GameLoop>().groundLevel)
        {
            // Below groundLevel, y is reset to 8 rather than to groundLevel itself.
            this.transform.position = new Vector3(this.transform.position.x, 8, this.transform.position.z);
        }

        if (this.transform.position.x < GameObject.Find("GameLoop").GetComponent<GameLoop>().leftBarrier)
        {
            // Past the left barrier, x snaps to a fixed value.
            this.transform.position = new Vector3(3.171595f, this.transform.position.y, this.transform.position.z);
        }
    }

    void Update()
    {
        
    }

}
