/*
 * Shows a line of text above m as a UI thought bubble. Total duration is delay plus display time,
 * so the bubble is created on the first tick where elapsed reaches delay. It is re-anchored to m
 * every tick after that and destroyed in onEnd. Create, move and destroy find the bubble only
 * through its object name, ThoughtBOX plus m's name.
 */
using DogCommon;
using System;
using UnityEngine;
using UnityEngine.UI;

class ThoughtFloatingTextEvent : Effect
{
    private string thought;
    private float delay;
    public bool higher = false;
    public bool displayed = false;
    private bool dontProcess = false;
    public Color tc;
    public ThoughtFloatingTextEvent(string thought, float duration, float delay, Color tc, bool higher = false) : base()
    {
        description = "thought";
        this.higher = higher;
        this.thought = thought;
        this.delay = delay;
        // Example: delay 2 and duration 2 give 4 seconds in total, with the text shown for the
        // last two.
        base.duration = delay + duration;
        this.tc = tc;
    }

    public override void onDuration()
    {
        
        if (!dontProcess){
            if (elapsed >= delay && !displayed)
            {
                displayed = true;
                createThoughtBox();
            }

            if (displayed)
            {
                moveThoughtBox();
            }
        }
    }

    private void moveThoughtBox()
    {
        // The lookup happens every tick; if several bubbles share this name, Find returns only one
        // of them.
        GameObject t = GameObject.Find("ThoughtBOX" + m.name);
        Vector3 pos = m.transform.position;
        if (t != null)
        {
            Camera c = Camera.main;
            // Anchoring min and max to m's viewport point keeps the bubble on m as m or the camera
            // moves.
            t.GetComponent<RectTransform>().anchorMin = c.WorldToViewportPoint(pos);
            t.GetComponent<RectTransform>().anchorMax = c.WorldToViewportPoint(pos);
        }
    }

    private void createThoughtBox()
    {
        BaseUI u = GameObject.Find("UI").GetComponent<BaseUI>();
        int[] calcBox = DogCommon.Helpers.calculateBoxForText(thought);
        GameObject s = u.generateText(calcBox[0], calcBox[1]);
        // Kept hidden while its text, color and position are set, then shown after makeVisible.
        s.GetComponent<Text>().enabled = false;
        s.name = "ThoughtBOX" + m.name;
        s.GetComponent<Text>().text = thought;
        s.GetComponent<Text>().color =tc;

        Vector3 pos = m.transform.position;
        Camera c = Camera.main;
        // higher adds 150 rather than 75 to the local position, placing the bubble further up.
        if (higher)
        {
            s.GetComponent<RectTransform>().localPosition = c.WorldToViewportPoint(pos) + (new Vector3(0, 150f, 0f));
        }
        else
        {
            s.GetComponent<RectTransform>().localPosition = c.WorldToViewportPoint(pos) + (new Vector3(0, 75f, 0f));
        }
        s.GetComponent<RectTransform>().anchorMin = c.WorldToViewportPoint(pos);
        s.GetComponent<RectTransform>().anchorMax = c.WorldToViewportPoint(pos);

        BaseUI.makeVisible(s);
        s.GetComponent<Text>().enabled = true;
    }

    public override void onEnd()
    {
        destroyThoughtBox();
        base.onEnd();
    }

    private void destroyThoughtBox()
    {
        GameObject.Destroy(GameObject.Find("ThoughtBOX" + m.name));
    }

    public override void onApply()
    {

        // Looks for this mob's bubble, ThoughtBOX plus m's name; if one exists, the effect is
        // flagged for deletion, and dontProcess stops onDuration from ever creating a second
        // bubble.
        if (GameObject.Find("ThoughtBOX" + m.name) != null)
        {
            delete = true;
            dontProcess = true;

        }
       

    }
}
