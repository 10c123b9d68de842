/*
 * Scare that also patrols. Each physics step runs the base scare logic; then, unless fixedMovement
 * is set, the object moves sideways while ground lies ahead and no wall blocks it. Otherwise it
 * reverses direction and flips its sprite. Both checks are short box casts against only the Ground
 * layer, placed relative to the bottom of the collider.
 */
using UnityEngine;

public class MovableScare : Scare
{
    public float speed = 0.1f;
    public bool fixedMovement = false;
    public float direction = -1f;
    public Rigidbody2D r = null;

    public override void Start()
    {
        base.Start();
        r = GetComponent<Rigidbody2D>();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!fixedMovement)
        {
            if (thereIsAPlatform(direction) && !thereIsAWall(direction))
            {
                move(direction);
            }
            else
            {
                // direction only ever alternates sign (default -1 becomes 1), so the next step
                // moves back the way the object came.
                direction = direction * -1f;
                Flip();
            }


        }
    }

    private bool thereIsAWall(float direction)
    {
        // Origin is 0.5 units ahead and 0.2 above the bottom of the collider, with a 0.1-unit box
        // cast 0.1 further in the facing direction.
        if (Physics2D.BoxCast(transform.position - new Vector3(-1f * direction * 0.5f, (getColliderSizeY()/2)-0.2f, 0f), new Vector2(0.1f, 0.1f), 0f, new Vector2(direction, 0f), 0.1f, 1 << LayerMask.NameToLayer("Ground")).collider != null)
        {
            return true;
        }
        return false;

    }

    private void Flip()
    {
        GetComponent<SpriteRenderer>().flipX = !GetComponent<SpriteRenderer>().flipX;
    }

    private void move(float direction)
    {
        // Only x velocity is replaced; y is kept so gravity still acts.
        r.velocity = new Vector2(direction * speed, r.velocity.y);
    }

    private bool thereIsAPlatform(float direction)
    {
        // Origin is a full unit ahead at half the collider height below the transform, so the
        // object turns about a unit before a ledge.
        if (Physics2D.BoxCast(transform.position - new Vector3(-1f * direction * 1, (getColliderSizeY() / 2), 0f), new Vector2(0.5f, 0.1f), 0f, new Vector2(direction, 0f), 0.1f, 1 << LayerMask.NameToLayer("Ground")).collider != null)
        {
            return true;
        }
        return false;
    }

    private float getColliderSizeY()
    {
        return GetComponent<BoxCollider2D>().size.y;
    }
}
