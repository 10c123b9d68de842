/*
 * Platform that falls after being touched and later respawns. A collision with the player or the
 * Ground layer starts the fall at once, or, when delay is positive, starts a countdown that Update
 * runs down. Falling makes the body dynamic with gravity. Unless collidesWithGround is set, it
 * also moves the platform to the FallingPlatforms layer and sorts it behind other sprites. Once
 * the platform is more than 10 units above or below its start, respawnPlatform restores its
 * position, rotation, layer, kinematic state, resting velocity and original delay.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    public Vector3 startPos;
    public float delay = 0f;
    private float originalDelay;
    private bool delayRunning = false;
    public bool collidesWithGround = false;

    void Start()
    {
        startPos = transform.position;
        originalDelay = delay;
    }

    void Update()
    {
         if (checkForRespawn()){
            respawnPlatform();
            }
            

        if (delayRunning)
        {
            if (delay > 0)
            {
                delay -= Time.deltaTime;
            }
            else
            {
                // Runs every frame once the countdown ends, until respawn clears delayRunning;
                // repeating the same settings changes nothing.
                StartFalling();
            }
        }
    }

    private void StartFalling()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;

        if (!collidesWithGround)
        {
            GetComponent<SpriteRenderer>().sortingOrder = -1;
            this.gameObject.layer = LayerMask.NameToLayer("FallingPlatforms");
        }
        

    }

    private void respawnPlatform()
    {
        transform.position = startPos;
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        this.gameObject.layer = LayerMask.NameToLayer("Ground");
        GetComponent<SpriteRenderer>().sortingOrder = 0;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        delayRunning = false;
        delay = originalDelay;
        
    }

    private bool checkForRespawn()
    {
        // Example: a platform starting at y 5 respawns once it passes below y -5 or above y 15.
        if (Mathf.Abs(transform.position.y - startPos.y) > 10f)
        {
            return true;
        }
        return false;

    }

    public void OnTriggerStay2D(Collider2D collision)
    {

    }

    public void OnTriggerExit2D(Collider2D collision)
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

    }

    public void OnCollisionStay2D(Collision2D collision)
    {

    }

    public void OnCollisionExit2D(Collision2D collision)
    {

    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.tag == "Player" || collision.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            // A delay of zero falls at once; a contact during a running countdown only sets the
            // flag again.
            if (delay > 0f)
            {
                startDelayCountdown();
            }
            else
            {
                StartFalling();
            }
        }
    }

    private void startDelayCountdown()
    {
        delayRunning = true;
    }
}
