/*
 * Scene controller. Awake applies timescale to Time.timeScale and makes the "MainCamera" camera
 * current. Start collects the Mob components of "Balthazar" and "Dustin", and every frame each of
 * them has processEffects called.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLoop : MonoBehaviour {

    public Hydrant lastCheckPoint;
    private List<Mob> m = new List<Mob>();

    public Vector3 respawnlocation = new Vector3(0, 0, 0);

    public float groundLevel = 8;
    public float leftBarrier = 3.17f;

    public float timescale = 1;

	// Use this for initialization
	void Awake () {
        Time.timeScale = timescale;
        Camera cr = GameObject.Find("MainCamera").GetComponent<Camera>();
        Camera.SetupCurrent(cr);
	}

    void Start() {
        m.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        m.Add(GameObject.Find("Dustin").GetComponent<Dustin>());
    }
	// Update is called once per frame
	void Update () {
        processEffects();
	}


    private void processEffects()
    {
        foreach(Mob mob in m)
            mob.processEffects();
    }

    internal void putCameraAboveGround(Camera c)
    {
        // Limits are read from the object named "GameLoop". A camera below groundLevel is set to y
        // 8, and one left of leftBarrier is set to x 3.171595.
        if (c.transform.position.y < GameObject.Find("GameLoop").GetComponent<GameLoop>().groundLevel)
            c.transform.position = new Vector3(c.transform.position.x, 8f, c.transform.position.z);

        if(c.transform.position.x < GameObject.Find("GameLoop").GetComponent<GameLoop>().leftBarrier)
            c.transform.position = new Vector3(3.171595f, c.transform.position.y, c.transform.position.z);

    }
}
