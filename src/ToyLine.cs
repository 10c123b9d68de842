/*
 * A rope, spinning or swinging, that the dog can grab. Entering its trigger with enough smarts
 * parents the dog to the rope, zeroes its gravity and velocity and marks it hanging. While drain
 * is set, each physics step drains smarts and drops the dog once they reach zero. exitRope handles
 * both that drop and a sideways jump; it restores the dog and briefly disables the rope collider.
 * Range is measured to the nearest point on the segment from the pivot to the LineTip child.
 */
using UnityEngine;

public class ToyLine : Hangable
{


    public float rotationSpeed = 3f;
    public float attractFactorX = 1f;
    public float attractFactorY = 1f;
    public bool pendulum = false;
    public float pendulumMaxAngle = 30f;
    private float pendulumDirection = 1f;
    private float disableColliderTimer = 0f;
    /// <summary>
    /// Seconds left until the rope collider is re-enabled after an exit; exitRope sets it to 0.5.
    /// </summary>
    private float colliderDelay = 0f;
    /// <summary>
    /// Set by exitRope and not cleared here, so FixedUpdate keeps enabling the collider on every
    /// step once colliderDelay reaches zero.
    /// </summary>
    private bool colliderDisabled = false;

    public bool drain = false;

    public override void jumpOffHorizontally(float moveDir)
    {
        // A jump-off is ignored while b.delayCounter is above zero; each accepted jump sets it to
        // 1.
        if (b.delayCounter <= 0)
        {
            exitRope();
            b.Jump();
            b.delayCounter = 1f;
        }
    }

    /// <summary>
    /// Undoes every change OnTriggerEnter2D made (parent, hanging flags, animator bool, gravity set
    /// to 2, rotation). It then disables the rope collider for 0.5 s, so the still-overlapping dog
    /// does not re-trigger a grab at once.
    /// </summary>
    private void exitRope()
    {
        b.gameObject.transform.parent = GameObject.Find("Characters").transform;
        drain = false;
        b.hanging = false;
        b.hangedOnObject = null;
        b.a.SetBool("Hanging", false);
        b.r.gravityScale = 2f;
        GetComponent<BoxCollider2D>().enabled = false;
        colliderDelay = 0.5f;
        colliderDisabled = true;
        b.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }

    public override void jumpOffVertically(float moveDir)
    {
        // Steps the dog 0.1 along the rope's local y, in the direction of moveDir's sign;
        // Mathf.Sign(0) is 1, so zero input climbs. The move is refused unless the new y stays
        // below the pivot (negative) and above the tip, with smarts above 0.1. Example: tip at
        // local y -3, dog at -2.95 moving down gives -3.05, which is refused.
        Vector3 newPos = b.transform.localPosition + new Vector3(0f, Mathf.Sign(moveDir) * 0.1f, 0f);

        if (newPos.y < 0f)
        {

            if (newPos.y > getTipLocal().y && b.smarts > 0.1f)
            {
                b.transform.localPosition = newPos;
            }
        }
    }

    public void OnTriggerExit2D(Collider2D c)
    {


    }


    public void OnTriggerStay2D(Collider2D collision)
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        // Grabs only the object named Balthazar, only with at least 0.1 smarts, and only when not
        // already hanging, so another rope cannot take over a hanging dog.
        if (collision.gameObject.name == "Balthazar" && b.smarts >= 0.1f && b.hanging == false)
        {
            drain = true;
            Vector3 nearestPointToLine = getNearestPointToLine(b.transform.position);
            Vector3 calculatedTransformBalto = b.transform.position - nearestPointToLine;

            // The dog faces the rope: flipX is true when it is right of the nearest rope point.
            // Either way it moves half the vertical gap toward that point. Example: dog at y 2,
            // nearest point y 1, gives an offset of 1, so the dog moves to y 1.5.
            if (b.transform.position.x > nearestPointToLine.x)
            {
                if (b.GetComponent<SpriteRenderer>().flipX == false)
                {
                    b.GetComponent<SpriteRenderer>().flipX = true;
                }
                b.transform.position += new Vector3(0f, (-1f * calculatedTransformBalto.y) / 2f, 0f);


            }
            else
            {
                if (b.GetComponent<SpriteRenderer>().flipX == true)
                {
                    b.GetComponent<SpriteRenderer>().flipX = false;
                }
                b.transform.position += new Vector3(0f, (-1f * calculatedTransformBalto.y) / 2f, 0f);
            }



            // Parenting makes the dog follow the rope's rotation; zero gravity and velocity keep
            // physics from pulling it off.
            b.transform.gameObject.transform.parent = transform;
            b.r.gravityScale = 0;
            b.r.velocity = new Vector3(0, 0, 0);
            b.hanging = true;
            b.hangedOnObject = this;

            b.a.SetBool("Hanging", true);
            b.transform.rotation = transform.rotation;
        }

    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void FixedUpdate()
    {
        // Counts down the 0.5 s set by exitRope before the trigger can catch the dog again.
        if (colliderDisabled)
        {
            if (colliderDelay > 0)
            {
                colliderDelay -= Time.fixedDeltaTime;
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }
        }


        // Draining runs only after a grab; once smarts reach zero while hanging, the dog falls off
        // via exitRope.
        if (drain == true)
        {
            if (isInRange())
            {
                drainSmarts(smartsDrainRate);
                if (b.smarts <= 0 && b.hanging)
                {
                    exitRope();
                }
            }
        }
    }

    public override bool isInRange()
    {
        if (b.frozen)
        {
            return false;
        }
        Vector3 nearestPointToLine = getNearestPointToLine(b.transform.position);

        // Unlike the base box test, this compares squared distance to the rope segment with the
        // squared range diagonal (51 for the defaults, about 7.14 units) and does no line-of-sight
        // raycast.
        if ((b.transform.position - nearestPointToLine).sqrMagnitude > new Vector3(this.xRange, this.yRange, this.zRange).sqrMagnitude)
        {
            return false;
        }


        return true;
    }

    public Vector3 getNearestPointToLine(Vector3 p)
    {
        Vector3 v = this.transform.position;
        Vector3 w = this.getTip();
        float l2 = (v - w).sqrMagnitude;
        // A zero-length segment would divide by zero below, so the tip itself is returned.
        if (l2 == 0f)
        {
            return w;
        }
        // Projects p onto the pivot-to-tip segment and clamps t to 0..1. Example: pivot (0,0), tip
        // (0,-4), p (2,-1) gives l2 16, dot 4, t 0.25, and the point (0,-1). A point above the
        // pivot clamps to t 0, which is the pivot.
        float t = Mathf.Max(0, Mathf.Min(1, Vector3.Dot(p - v, w - v) / l2));
        return v + t * (w - v);
    }

    public override void attractBalthazar(float d)
    {
        base.attractBalthazar(d);
    }

    public Vector3 getTip()
    {
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "LineTip")
            {
                return child.position;
            }
        }
        // Without a LineTip child, the segment runs to the world origin.
        return new Vector3(0, 0);
    }

    public Vector3 getTipLocal()
    {
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "LineTip")
            {
                return child.localPosition;
            }
        }
        return new Vector3(0, 0);
    }

    void Update()
    {
        if (!pendulum)
        {
            // Continuous spin of rotationSpeed degrees every frame.
            this.transform.Rotate(new Vector3(0f, 0f, this.rotationSpeed));
        }
        else
        {
            // eulerAngles.z lies in 0..360; subtracting 360 above 180 gives a signed angle, so 350
            // becomes -10. Direction flips at ±pendulumMaxAngle, and since each frame turns a full
            // rotationSpeed degrees, the swing can pass the limit by up to one step.
            float z = this.transform.rotation.eulerAngles.z;
            if (z > 180f)
            {
                z -= 360f;
            }
            if (z >= pendulumMaxAngle)
            {
                pendulumDirection = -1f;
            }
            if (z <= -1f * pendulumMaxAngle)
            {
                pendulumDirection = 1f;
            }
            this.transform.Rotate(new Vector3(0f, 0f, rotationSpeed * pendulumDirection));
        }
    }

    public override void reverseAttraction()
    {

    }
}
