using System.Collections.Generic;
using UnityEngine;


// Helps to script cutscenes
public class Cutscene
{
    public List<Mob> participants;
    public bool sceneEnded; //To know from the outiside, when to end cutscene

    public bool sceneInitialized;
    public float skipScene;


    //Often used    
    public Dustin d;
    public BalthazarController b;
    public Color dColor = new Color(0.4f, 0.78039217f, 0.75686276f);

    public Cutscene()
    {
        participants = new List<Mob>();
    }

    public virtual void ProcessScene()
    {
        // Start scene for every participant of the scene
        if (!sceneInitialized)
        {
            initializeScene();
            sceneInitialized = true;
        }
        else
        {
            sceneEnded = true;
            //Allow Player to skip Scene
            if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Joystick1Button0))
            {
                skipScene += 0.1f;
            }

            //End Scene when all participants are done
            foreach (Mob m in participants)
            {
                if (m.activeEffects.Count != 0)
                {
                    sceneEnded = false;
                }
            }

            //Allow Player to skip Scene
            if (skipScene > 2)
            {
                foreach (Mob m in participants)
                {
                    foreach (Effect e in m.activeEffects)
                    {
                        e.onEnd();

                    }
                    m.activeEffects.Clear();
                }
                sceneEnded = true;
            }
        }

        //Improve visual of the scene by setting camera on participants as long as the scene has not been ended.

        if (!sceneEnded)
        {
            zoomCameraOnParticipants();
        }
        else
        {
            endScene();
        }
    }

    //Clean up, restart basic behaviours
    public virtual void endScene()
    {
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = true;
        b.applyEffect(new FreezeEffect(1));
        sceneEnded = true;
    }

    //Pause, find participants
    public virtual void initializeScene()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        d = GameObject.Find("Dustin").GetComponent<Dustin>();
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = false;
        b.frozen = true;
        b.r.velocity = new Vector2(0, b.r.velocity.y);

    }

    public virtual void zoomCameraOnParticipants()
    {
        Vector3 newCameraPosition = new Vector3(0, 0, 0);
        foreach (Mob m in participants)
        {
            newCameraPosition += m.transform.position;
        }
        //Devide by number of participants -> Middle 
        newCameraPosition *= (1 / (float)participants.Count);
        newCameraPosition.z = -8;
        Camera c = GameObject.Find("MainCamera").GetComponent<Camera>();


        c.transform.position = Vector3.MoveTowards(c.transform.position, newCameraPosition, 0.1f);
        GameObject.Find("GameLoop").GetComponent<GameLoop>().putCameraAboveGround(c);
    }

}
