/*
 * Builds and animates UI elements. Start loads the font at "Fonts/SilomBol" into the static f, and
 * other methods create outlined text and half-transparent black sprite backgrounds under the
 * objects named "UICanvas" or "Canvas". makeVisible nudges an element horizontally back inside a 0
 * to 1366 span, and the pulsate methods scale and tint an element over time. Every method that
 * sets font.material reads it from f, so a BaseUI Start must have run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DogCommon
{
    public class BaseUI : MonoBehaviour
    {
        public float alpha;

        /// <summary>
        /// Shared by all BaseUI instances; it stays null until some instance's Start loads it.
        /// </summary>
        public static Font f = null;

        void Start()
        {
            initializeFont();
        }

        private void initializeFont()
        {
            f = ((Font)Resources.Load("Fonts/SilomBol"));
        }

        void Update()
        {
            
        }

        public GameObject generateEffectIcons()
        {
            GameObject retval = new GameObject();
            retval.name = "Icons";

            return retval;
        }

        internal static void initializeTextComponent(GameObject g)
        {
            // The font is loaded fresh here, but the material assigned below comes from the static
            // f, so this throws while f is still null.
            Font font = ((Font)Resources.Load("Fonts/SilomBol"));

            g.AddComponent<Text>();
            g.GetComponent<Text>().text = String.Empty;
            g.GetComponent<Text>().font = font;
            g.GetComponent<Text>().fontSize = 20;
            g.GetComponent<Text>().font.material = f.material;
            g.AddComponent<Outline>();
            g.GetComponent<Outline>().effectColor = Color.black;
            g.GetComponent<Outline>().effectDistance = new Vector2(2, -2);
        }

        /// <summary>
        /// Expects g to already have a RectTransform and a SpriteRenderer; g is re-parented under
        /// "UICanvas", sized to width by height and given a half-transparent black sprite.
        /// </summary>
        public void generateBackground(int width, int height,GameObject g)
        {
            g.transform.SetParent(GameObject.Find("UICanvas").transform);
            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);

            g.GetComponent<SpriteRenderer>().sortingOrder = 250;

            // Create a new texture.
            Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);

            // Make the texture black.
            for (int x = 0; x < tex.width; x++)
                for (int y = 0; y < tex.height; y++)
                    tex.SetPixel(x, y, new Color(0, 0, 0, .5f));
            tex.Apply();

            // A pivot of (.5,.5) centres the sprite on g, and 1 pixel per unit makes the sprite
            // width by height world units.
            Sprite s = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1);
            g.GetComponent<SpriteRenderer>().sprite = s;
        }

        public void generateBackgroundWithBorder(int width, int height, GameObject g)
        {
            g.transform.SetParent(GameObject.Find("UICanvas").transform);
            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);

            g.GetComponent<SpriteRenderer>().sortingOrder = 250;

            // Create a new texture.
            Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);

            for (int x = 0; x < tex.width; x++)
                for (int y = 0; y < tex.height; y++)
                {
                    // Pixels with x or y from 0 to 3, or from size-3 to size-1, get the opaque
                    // border colour; for width 100 that is columns 0–3 and 97–99.
                    if (x <= 3 || y <= 3 || x >= tex.width - 3 || y >= tex.height - 3)
                        tex.SetPixel(x, y, new Color(197f/255, 119f/255, 53f/255, 1f));
                    else
                        tex.SetPixel(x, y, new Color(0, 0, 0, .5f));
                }
            tex.Apply();

            Sprite s = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1);
            g.GetComponent<SpriteRenderer>().sprite = s;
        }

        /// <summary>
        /// Builds the whole element itself: adding Text also brings the RectTransform that the
        /// sizing below relies on, and a SpriteRenderer is added for the background.
        /// </summary>
        public GameObject generateBackground(int width, int height)
        {
            GameObject g = new GameObject("GenericUIElement");
            g.transform.parent = GameObject.Find("UICanvas").transform;

            //initialize text component
            g.AddComponent<Text>();
            g.GetComponent<Text>().text = "Test!";
            g.GetComponent<Text>().font = BaseUI.f;
            g.GetComponent<Text>().fontSize = 40;
            g.GetComponent<Text>().font.material = BaseUI.f.material;
            g.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);

            g.AddComponent<SpriteRenderer>();
            g.GetComponent<SpriteRenderer>().sortingOrder = 250;

            g.AddComponent<Outline>();
            g.GetComponent<Outline>().effectColor = Color.black;
            g.GetComponent<Outline>().effectDistance = new Vector2(2, -2);

            Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);

            // Make the texture black.
            for (int x = 0; x < tex.width; x++)
                for (int y = 0; y < tex.height; y++)
                    tex.SetPixel(x, y, new Color(0, 0, 0, .5f));
            tex.Apply();

            Sprite s = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1);
            g.GetComponent<SpriteRenderer>().sprite = s;

            return g;
        }
        public GameObject generateText(int width, int height)
        {
            GameObject g = new GameObject("GenericUIElement");
            // Unlike the background builders, this parents under "Canvas" and adds no sprite, so
            // only the outlined text shows.
            g.transform.parent = GameObject.Find("Canvas").transform;
            
            //initialize text component
            g.AddComponent<Text>();
            g.GetComponent<Text>().text = "Test!";
            g.GetComponent<Text>().font = BaseUI.f;
            g.GetComponent<Text>().fontSize = 40;
            g.GetComponent<Text>().font.material = BaseUI.f.material;
            g.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);

            g.AddComponent<Outline>();
            g.GetComponent<Outline>().effectColor = Color.black;
            g.GetComponent<Outline>().effectDistance = new Vector2(2, -2);

            return g;
        }

        internal static void makeVisible(GameObject g)
        {

            RectTransform trans = g.GetComponent<RectTransform>();
            Canvas canv = trans.transform.GetComponentInParent<Canvas>();

            float width,center,leftmost,rightmost;

            width = trans.sizeDelta.x / 2;

            center = (trans.anchoredPosition.x) * 1366;

            // width holds half the element's width, so leftmost and rightmost are edge distances
            // from center. Example: sizeDelta.x 200 and anchoredPosition.x 0.05 give center 68.3
            // and leftmost -31.7, so the element moves 31.7 right. With 0.95, center is 1297.7,
            // rightmost is -31.7, and it moves 31.7 left.
            leftmost = center - width;

            //check leftmost position first
            if (leftmost < 0)
            {
                trans.localPosition -= new Vector3(leftmost, 0, 0);
                return;
            }
            else
            {
                rightmost = (1366) - (center + width);

                if (rightmost < 0)
                {
                    trans.localPosition += new Vector3(rightmost, 0, 0);
                }
                return;
            }
        }

        internal void pulsateTextElement(GameObject g)
        {
            // Meant to be called every frame: scale swings between 0.8 and 1.2 with a period of
            // about 2.1 seconds. Green and blue follow |sin(10t)|, so the text flickers between
            // white and red.
            g.transform.localScale = new Vector3(1 + Mathf.Sin(Time.time * 3) / 5, 1 + Mathf.Sin(Time.time * 3) / 5, 1);
            Color c = Color.white;
            c.g = Mathf.Abs(Mathf.Sin(Time.time * 10));
            c.b = Mathf.Abs(Mathf.Sin(Time.time * 10));
            g.GetComponent<Text>().color = c;
        }

        internal void pulsateTextElementWithoutColor(GameObject g)
        {
            g.transform.localScale = new Vector3(1 + Mathf.Sin(Time.time * 3) / 5, 1 + Mathf.Sin(Time.time * 3) / 5, 1);
        }
    }
}
