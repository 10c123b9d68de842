/*
 * Shared base for objects that act on the dog's smarts. Start caches the BalthazarController, and
 * isInRange decides whether the dog counts as nearby. The check fails while the dog is frozen, or
 * when any axis offset exceeds that axis's own range, which makes a box rather than a sphere. It
 * also fails when the line of sight crosses a Ground collider. getDistanceFromBalthazar gives the
 * true distance that subclasses pass on.
 */
using UnityEngine;

public class SmartsObject : MonoBehaviour
{
    public float xRange = 5f;
    public float yRange = 5f;
    public float zRange = 1f;
    /// <summary>
    /// Diagonal of the range box, set in Start: the defaults 5, 5, 1 give sqrt(51) ≈ 7.14.
    /// </summary>
    private float range;
    public BalthazarController b;

    public virtual void Start()
    {
        range = calculateRange();
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();

    }
    public virtual bool isInRange()
    {
        Vector3 balthazarPosition = GameObject.Find("Balthazar").transform.position;

        if (b.frozen)
        {
            return false;
        }

        if(Mathf.Abs(balthazarPosition.x - this.transform.position.x) > this.xRange)
        {
            return false;
        }

        if(Mathf.Abs(balthazarPosition.y - this.transform.position.y) > this.yRange)
        {
            return false;
        }

        if (Mathf.Abs(balthazarPosition.z - this.transform.position.z) > this.zRange)
        {
            return false;
        }

        // Any Ground hit on the line blocks unless it is tagged TransparentToScares; the loop looks
        // on past transparent and non-Ground hits.
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(this.transform.position, balthazarPosition - this.transform.position, Mathf.Sqrt((balthazarPosition-this.transform.position).sqrMagnitude)))
        {
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                if(hit.collider.gameObject.tag != "TransparentToScares")
                {
                    return false;
                }
            }
        }

        return true;
    }

    public float getDistanceFromBalthazar()
    {
        Vector3 b = GameObject.Find("Balthazar").transform.position;
        return Mathf.Sqrt((transform.position - b).sqrMagnitude);
    }

    public float calculateRange()
    {
        Vector3 rangev = new Vector3(xRange, yRange, zRange);
        return Mathf.Sqrt(rangev.sqrMagnitude);
    }
}
