using DogCommon;
using UnityEngine;

public class Dustin : Mob
{
    public BalthazarController b;
    public Vector3 destination;
    public bool travelling;

    // Start is called before the first frame update
    void Start()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        destination = new Vector3(0, 0, 0);
    }


    // Update is called once per frame
    void Update()
    {
        if (travelling)
        {
            travelling = goTo(destination);
        }

    }

    public void travelTo(Vector3 d)
    {
        destination = d;
        travelling = true;
    }



    /*Moves to destination, leaning body in his movement direction and returns false when done
     */
    public bool goTo(Vector3 destination)
    {
        if (this.transform.position.x < destination.x)
        {
            this.GetComponent<SpriteRenderer>().flipX = true;
        }
        this.transform.position = Vector3.MoveTowards(this.transform.position, destination, 0.1f);
        if ((this.transform.position - destination).sqrMagnitude < 0.3f)
        {
            this.GetComponent<SpriteRenderer>().flipX = false;
            return false;
        }
        else
        {
            return true;
        }
    }


    public void metBalthazar()
    {

    }
}
