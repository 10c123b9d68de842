using System.Collections.Generic;
using UnityEngine;

public class HouseDustinMeetingBehaviour : MonoBehaviour
{
    Dustin d;
    BalthazarController b;
    public int whichScene;
    public List<Cutscene> scenes;
    public Cutscene activeScene;


    //Not to trigger Cutscenes if the Player Bumps into the Trigger twice
    public bool scenePlaying;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && !scenePlaying)
        {
            d.metBalthazar();
            scenePlaying = true;
            
            if(whichScene < scenes.Count)
            {
                activeScene = scenes[whichScene];
                whichScene++;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        d = GameObject.Find("Dustin").GetComponent<Dustin>();
        scenes = new List<Cutscene>();
        scenes.Add(new IntroductoryScene());
        scenes.Add(new MovingPlatformsScene());
        scenes.Add(new FallingPlatformsScene());
        scenes.Add(new ToyRopeScene());
        scenes.Add(new ToyRopeDoubleJumpScene());
        scenes.Add(new ScareTutorialScene());
        scenes.Add(new ScareTimingTutorialScene());
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }

    // Update is called once per frame
    void Update()
    {
        //Only executes cutscenes when player grounded, has no toy already and scene is not done already
        if (scenePlaying && b.grounded && !b.hanging)
        {
            if (!activeScene.sceneEnded)
            {
                activeScene.ProcessScene();
            }
            else
            {
                scenePlaying = false;
            }
        }
    }
}
