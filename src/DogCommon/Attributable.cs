/*
 * Stores named float values in a dictionary and converts them to and from text. save writes every
 * entry as "[key:value]" followed by a newline. load splits that text into lines and pairs and
 * passes each pair back through set, so loading over existing data overwrites matching keys and
 * keeps the rest. Reading a key that was never set returns 0, and Start and Update are empty
 * virtual hooks for subclasses.
 */
using System;
using System.Collections.Generic;

namespace DogCommon
{
    public class Attributable
    {
        // instead of saving data with a binarywriter, the purpose of these classes 
        // are to create a safe way to save data, like playerprefs with string keys.

        public Dictionary<String, float> attributes;

        public Attributable()
        {
            attributes = new Dictionary<String, float>();
        }

        public void set(String s,float a)
        {
            if(!attributes.ContainsKey(s))
                attributes.Add(s, a);
            else
                attributes[s] = a;
        }

        public float get(String s)
        {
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
                if (f.Length == 0)
                    continue;

                String[] inner = f.Split(':');

                String name = inner[0].Replace("[", String.Empty);
                // For the line "[hp:3]" the split gives "[hp" and "3]", so name becomes "hp" and
                // val becomes 3.
                float val = float.Parse(inner[1].Replace("]", String.Empty));
                this.set(name, val);
            }
        }

        public virtual void Start()
        {

        }

        public virtual void Update()
        {

        }


    }
}
