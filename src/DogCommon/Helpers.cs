/*
 * Static utilities for sprite-based scenes. They size text boxes and sample the sprite pixel under
 * a 2D raycast hit. They split dialogue into timed pieces, fade sprites, and write to the Text on
 * the object named "Dialogue". They also check animator idle state and camera visibility, scroll
 * sprites in a horizontal loop, list children, and find the mouse position in world space. Several
 * methods look objects up by name and need them to exist and be active.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DogCommon
{
    public static class Helpers
    {
        //global fields
        public static int CHARS_PER_ROW = 400;
        public static int CHARS_PER_COLUMN = 80;
        public static int LETTER_HEIGHT = 60;
        public static int LETTER_WIDTH = 25;

        public static String SPRITEPATH = "/Sprites/";

            /// An array returning the width of width--height for the text box displayed with text 'text'
        public static int[] calculateBoxForText(String text)
        {
            // Width is 25 per character up to 30 characters and a fixed 1000 beyond that. Rows are
            // length/30 + 1 at 60 each, so 45 characters give 1000 by 120 and 10 characters give
            // 250 by 60.
            int[] retval = new int[2];
            int length = text.Length;

            if (length > 30)
                retval[0] = 40 * LETTER_WIDTH;
            else
                retval[0] = length * LETTER_WIDTH;

            int maxRows = (length / 30) + 1;
            retval[1] = maxRows * LETTER_HEIGHT;

            return retval;
        }

        public static void DrawRect(Vector3 pos, Color color)
        {

        }

        public static Color raycastHitSpriteColor(RaycastHit2D r, GameObject g)
        {

            Vector2 pixelUV = new Vector2();

            // Treats the transform position as the sprite's centre, shifts the hit to the
            // lower-left corner of the bounds, and scales by texture size over bounds size. A
            // 2-unit-wide sprite with a 64-pixel texture, hit 0.5 right of centre, samples column
            // 48. The whole texture must be readable.
            Vector2 hitpoint = r.point - (Vector2)g.transform.position;
            SpriteRenderer rend = g.GetComponent<SpriteRenderer>();
            pixelUV.x = hitpoint.x + rend.bounds.extents.x;
            pixelUV.y = hitpoint.y + rend.bounds.extents.y;

            Texture2D tex = g.GetComponent<SpriteRenderer>().sprite.texture;

            int x = (int)((pixelUV.x * tex.width) / (rend.bounds.extents.x * 2f));
            int y = (int)((pixelUV.y * tex.height) / (rend.bounds.extents.y * 2f));

            return tex.GetPixel(x, y);

        }

        /// <summary>
        /// Cuts the text after each '*' and at the end. Each piece keeps its '*' as a trailing
        /// space and is timed by its length, so "Hi*there" yields "Hi " with 3 and "there" with 5.
        /// Repeated pieces make Add throw, and an empty string gives an empty dictionary.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<string, float> divideDialogue(string te, float optspeed = -1)
        {
            Dictionary<string, float> retval = new Dictionary<string, float>();
            int pos = 0;

            for (int i = 0; i < te.Length; i++)
            {
                if (i == te.Length - 1 || te[i] == '*')
                {
                    retval.Add(te.Substring(pos, (i - pos) + 1).Replace('*',' '), calculateTime(te.Substring(pos,(i - pos) + 1),optspeed));
                    pos = i + 1;
                }
            }

            return retval;
        }

        private static float calculateTime(String te, float optspeed = -1)
        {
            if (optspeed == -1)
                return te.Length * 1f;
            else
                return te.Length * optspeed;
        }

        public static bool isPixelHitTransparent(RaycastHit2D r, GameObject g)
        {
            Color transparent = Helpers.raycastHitSpriteColor(r, g);
            if (transparent.a == 0)
                return true;

            return false;
        }

        public static Color ChangeColorAlpha(Color c, float howmuch)
        {
            Color newcolor = c;
            newcolor.a += howmuch;

            return newcolor;
        }

        public static void FadeIn(SpriteRenderer r,float t = .01f)
        {
            // Call repeatedly: each call raises alpha by t until it reaches 1, so the default t
            // takes about 100 calls.
            if(r.material.color.a < 1)
            r.material.color += new Color(0,0,0,t);
        }

        public static void DisplayText(String msg)
        {
            // These text methods need an active object named "Dialogue" with a Text component;
            // EraseText also resets the colour to white.
            GameObject text = GameObject.Find("Dialogue");
            Text textCom = text.GetComponent<Text>();
            textCom.text = msg;
        }

        public static void EraseText()
        {
            GameObject text = GameObject.Find("Dialogue");
            Text textCom = text.GetComponent<Text>();
            textCom.text = String.Empty;
            setColor(Color.white);
        }

        public static void setColor(Color c)
        {
            GameObject text = GameObject.Find("Dialogue");
            Text textCom = text.GetComponent<Text>();
            textCom.color = c;
        }

        public static bool isAnimationDone(GameObject g)
        {
            Animator a = g.GetComponent<Animator>();

            // True only while layer 0's current state is named "idle".
            if (a.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("idle"))
                return true;

            return false;
        }

        public static bool isOnScreen(Camera c, GameObject g)
        {
            var planes = GeometryUtility.CalculateFrustumPlanes(c);

            SpriteRenderer r = g.GetComponent<SpriteRenderer>();


            if (r == null)
            {
                Debug.LogError(g.name + " has no visible sprite to check. ");
                return false;
            }

            // Compares the sprite's world bounds with the camera frustum, so a partly visible
            // sprite counts as on screen.
            if (GeometryUtility.TestPlanesAABB(planes, r.bounds))
                return true;

            return false;
        }

        public static bool linearLoopObject(Camera c, GameObject g, Vector3 v, float vscale = .001f)
        {
            if (isOnScreen(c, g))
            {
                g.transform.position += v * vscale;
                return false;
            }
            else
            {
                // Once off screen, the object is placed at the left screen edge, 10 units in front
                // of the camera at its current screen height. It is then shifted left by half of
                // (width - 10), so a 30-unit sprite moves 10 further left.
                float y, widthLooper;

                Vector3 pos = c.WorldToScreenPoint(g.transform.position);
                y = pos.y;

                widthLooper = g.GetComponent<SpriteRenderer>().bounds.size.x - 10;

                widthLooper /= 2;

                g.transform.position = c.ScreenToWorldPoint(new Vector3(0, y, 10));

                g.transform.position += new Vector3(-widthLooper, 0, 0);

                return true;
            }
        }

        public static bool linearContinuousLoop(Camera c, GameObject g, Vector3 v, float vscale = .001f)
        {
            // The first call clones g as name_LOOP one sprite width to its left so the two tile;
            // later calls find the clone by that name.
            if (GameObject.Find(g.name + "_LOOP") == null)
            {
                //create dummy frame if no dummy exists

                GameObject dummy = GameObject.Instantiate(g);
                dummy.name = g.name + "_LOOP";

                SpriteRenderer r = g.GetComponent<SpriteRenderer>();

                Bounds b = r.bounds;
                float x = b.size.x;

                dummy.transform.position -= new Vector3(x, 0, 0);
            }

            GameObject loopDummy = GameObject.Find(g.name + "_LOOP");

            linearLoopObject(c, g, v, vscale);
            linearLoopObject(c, loopDummy, v, vscale);

            return true;
        }

        public static List<GameObject> GetChildren(this GameObject go)
        {
            List<GameObject> children = new List<GameObject>();

            foreach (Transform child in go.transform)
            {
                children.Add(child.gameObject);
            }

            return children;
        }

        internal static Vector3 GetMouseWorldCoordinates()
        {
            Vector3 retval = Input.mousePosition;
            // Sets depth to the camera's distance from z = 0, so when "MainCamera" is Camera.main
            // the result lies on the z = 0 plane.
            retval.z = -GameObject.Find("MainCamera").transform.position.z;
            retval = Camera.main.ScreenToWorldPoint(retval);
            return retval;
        }

        internal static string divideLore(string lore)
        {
            return lore.Replace("**", "\n");
        }
    }
}
