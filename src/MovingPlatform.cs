/*
 * Moves the platform back and forth around its starting position by a fixed step each physics
 * tick. It moves vertically when moveSpeedY is positive and horizontally when moveSpeed is
 * positive, and reverses within 0.1 of a range end. Clearing constantMovement stops it.
 * Player-tagged objects touching it while grounded are recorded, moved by the same step, and
 * dropped when contact ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

    public float moveSpeed = 0.01f;

    public float rightRangeX = 0.1f;
    public float leftRangeX = 0.1f;

    public float upRangeY = 0f;
    public float downRangeY = 0f;

    public List<GameObject> objectsOnPlatform;

    public bool constantMovement = true;

    public bool movingUp = false;
    public bool movingLeft = false;

    public Vector3 startPos;
    private Vector3 lastPos;
    private bool movePlayer = false;

    public float moveSpeedY = 0;

	void Start () {
        objectsOnPlatform = new List<GameObject>();
        // Ranges are measured from where the platform is at Start.
        startPos = transform.position;
        lastPos = transform.position;
    }
	
	void FixedUpdate () {
        
        lastPos = transform.position;

        if(moveSpeedY>0)
            handleVerticalMovement();

        if(moveSpeed > 0)
            handleHorizontalMovement();
	}

    private void handleHorizontalMovement()
    {
        if (movingLeft)
        {
            if(constantMovement)
                moveLeft();
        }
        else
        {
            if(constantMovement)
                moveRight();
        }
    }

    private void handleVerticalMovement()
    {
        if (movingUp)
        {
            if(constantMovement)
                moveUp();
        }
        else
        {
            if(constantMovement)
                moveDown();
        }
    }

    private void moveDown()
    {
        transform.position += new Vector3(0f, -moveSpeedY, 0f);
        moveObjects(new Vector3(0f, -moveSpeedY, 0f));

        // Turns upward once y is less than 0.1 above startPos.y - downRangeY; with startPos.y 5
        // and downRangeY 2, that is below 3.1.
        if (transform.position.y - (startPos.y - downRangeY) < 0.1f)
        {
            movingUp = true;
        }
    }

    private void moveUp()
    {
        transform.position += new Vector3(0f, moveSpeedY, 0f);
        moveObjects(new Vector3(0f, moveSpeedY, 0f));

        if (startPos.y + upRangeY - transform.position.y < 0.1f)
        {
            movingUp = false;
        }
    }

    private void moveLeft()
    {
        transform.position += new Vector3(-moveSpeed, 0f, 0f);
        moveObjects(new Vector3(-moveSpeed, 0f, 0f));

        // Turns right once x drops below startPos.x - leftRangeX + 0.1. With the default ranges of
        // 0.1, both turning points are startPos.x, so the platform stays within about one step of
        // its start.
        if (transform.position.x - startPos.x + leftRangeX < 0.1f)
        {
            movingLeft = false;
        }
    }

    private void moveRight()
    {
        transform.position += new Vector3(moveSpeed, 0f, 0f);
        moveObjects(new Vector3(moveSpeed, 0f, 0f));

        if (startPos.x + rightRangeX - transform.position.x < 0.1f)
        {
            movingLeft = true;
        }
    }

    private void moveObjects(Vector3 vector3)
    {
        foreach (GameObject g in objectsOnPlatform)
        {
            // Riders are moved through their transforms by the same delta, after the platform
            // itself has moved.
            g.transform.position += vector3;
        }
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
        // Assumes each Player-tagged collider carries a BalthazarController. Only grounded ones
        // are added, and Contains prevents duplicates because this runs on every physics step of
        // contact.
        if(collision.gameObject.tag == "Player" && collision.gameObject.GetComponent<BalthazarController>().grounded && !objectsOnPlatform.Contains(collision.gameObject))
        {
            objectsOnPlatform.Add(collision.gameObject);
        }
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" && objectsOnPlatform.Contains(collision.gameObject))
        {
            objectsOnPlatform.Remove(collision.gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        
    }
}
