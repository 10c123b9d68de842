/*
 * Gives a component the same named-float store as Attributable, with the identical "[key:value]"
 * line format, so text saved by one can be loaded by the other. set adds or overwrites, and load
 * feeds each parsed pair through set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DogCommon
{
    public class AttributableScript : MonoBehaviour
    {
        //method to set and get attribute dictionaries that this script can use to keep track of

        public Dictionary<String, float> attributes;

        public AttributableScript()
        {
            attributes = new Dictionary<String, float>();
        }

        public void set(String s, float a)
        {
            if (attributes.ContainsKey(s))
                attributes[s] = a;
            else
                attributes.Add(s,a);

            return;
        }

        public float get(String s)
        {
            // A key stored as 0 and a key that is missing both read as 0.
            return attributes.ContainsKey(s) == false ? 0 : attributes[s];
        }

        public String save()
        {
            String s = String.Empty;

            foreach (KeyValuePair<String, float> kp in attributes)
            {
                s += "[" + kp.Key + ":" + kp.Value.ToString() + "]\n";
            }

            return s;
        }

        public void load(String s)
        {

            String[] splitter = s.Split('\n');

            foreach (String f in splitter)
            {
                // The newline after the last entry written by save leaves an empty final piece,
                // which this skips.
                if (f.Length == 0)
                    continue;

                String[] inner = f.Split(':');

                String name = inner[0].Replace("[", String.Empty);
                float val = float.Parse(inner[1].Replace("]", String.Empty));
                this.set(name, val);
            }
        }
    }
}
