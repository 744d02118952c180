/*
 * Data asset with an icon, title, layout flag and sections, each holding heading, text and link
 * fields.
 */
using System;
using UnityEngine;

namespace UnityEditor.PackageManager.Documentation
{
    public class Readme : ScriptableObject
    {
        [Serializable]
        public class Section
        {
            public string heading, text, linkText, url;
        }

        public Texture2D icon;
        public string title;
        public Section[] sections;
        public bool loadedLayout;
    }
}
