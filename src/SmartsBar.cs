/*
 * Each frame copies smarts from "Balthazar" and redraws the "Filler" sprite's texture. The share
 * of columns given by smarts over maxSmarts shows the original art, and the rest is transparent.
 * Nothing is redrawn while smarts exceeds maxSmarts.
 */
using UnityEngine;
using DogCommon;

public class SmartsBar : MonoBehaviour {

    public float smarts;
    public BalthazarController b;
    private Texture2D originalTexture;
    private Texture2D help;
	// Use this for initialization
	void Start () {

        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        help = Resources.Load<Sprite>("Sprites/UI/smartsbarfiller").texture;
        originalTexture = new Texture2D(help.width, help.height);
        // Keeps an unaltered copy of the filler pixels so columns cleared earlier can be restored
        // when smarts rises.
        originalTexture.SetPixels(help.GetPixels());

    }
	
	// Update is called once per frame
	void Update () {
        smarts = b.smarts;

        updateSmartsBarUI();
	}

    private void updateSmartsBarUI()
    {
        GameObject smartsBar = GameObject.Find("Filler");
        SpriteRenderer r = smartsBar.GetComponent<SpriteRenderer>();

        Texture2D fill = r.sprite.texture;

        if (b.smarts <= b.maxSmarts)
        {

            float percentage = b.smarts / b.maxSmarts;

            // With a 128-pixel texture and 30 of 100 smarts, limiter is 38: columns 0–38 keep the
            // art and columns 39 onward are cleared.
            int limiter = (int)(fill.width * percentage);

            for (int i = 0; i < fill.width; i++)
            {
                for (int j = 0; j < fill.height; j++)
                {
                    if (i <= limiter)
                    {
                        fill.SetPixel(i, j, originalTexture.GetPixel(i, j));                        
                    }

                    if (i > limiter)
                    {
                        fill.SetPixel(i, j, new Color(0,0,0,0));
                    }
                }
            }

            fill.Apply();

        }
    }
}
