/*
 * Reads the Localization text resource once, on the first use of Instance, into a dictionary and
 * then hands out values by key. Keys and values are split at the first '=' of each line.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LocalizeSpace
{
    /// <summary>
    /// Gives the game's texts by key. Resources/Localization.txt holds one key=value a line.
    /// </summary>
    public class Localizator
    {
        private static Localizator instance;
        private Dictionary<string, string> words = new Dictionary<string, string>();

        public static Localizator Instance
        {
            get
            {
                if (instance == null) instance = new Localizator();
                return instance;
            }
        }

        private Localizator()
        {
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int split = line.IndexOf('=');
                // Lines with no '=' or a leading '=' are skipped. A later '=' stays in the value,
                // and a repeated key keeps its last value. "title=A=B\r" gives key "title" and
                // value "A=B".
                if (split > 0) words[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
            }
        }

        public string GetWord(string key)
        {
            // An unknown key throws KeyNotFoundException from the dictionary rather than returning
            // a fallback.
            return words[key];
        }
    }
}
