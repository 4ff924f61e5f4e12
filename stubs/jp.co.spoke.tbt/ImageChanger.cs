// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// ImageChanger switches the Image on its GameObject between the sprites of a list.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.spoke.tbt
{
    public class ImageChanger : MonoBehaviour
    {
        /// <summary>The sprites that image indexes.</summary>
        public List<Sprite> sprites = new List<Sprite>();

        /// <summary>-2 until first read or set: then taken from what the Image shows.</summary>
        int index = -2;

        /// <summary>
        /// Index of the sprite shown; setting an index shows that sprite, -1 hides the Image.
        /// </summary>
        public int image
        {
            get
            {
                if (index == -2)
                {
                    Image img = GetComponent<Image>();
                    index = (img != null && img.enabled) ? sprites.IndexOf(img.sprite) : -1;
                }
                return index;
            }
            set
            {
                Image img = GetComponent<Image>();
                if (value >= sprites.Count)
                {
                    Debug.LogError(string.Format("[ImageChanger] {0}: no sprite {1} of {2}", name, value, sprites.Count));
                    value = -1;
                }
                index = value < 0 ? -1 : value;
                if (img == null) return;
                if (index >= 0) img.sprite = sprites[index];
                img.enabled = index >= 0;
            }
        }
    }
}
