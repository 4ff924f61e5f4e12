// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// ImageAnime plays a frame-by-frame animation on the Image of its GameObject.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.spoke.tbt.anime
{
    public class ImageAnime : MonoBehaviour
    {
        /// <summary>The frames, in order.</summary>
        public List<Sprite> sprites = new List<Sprite>();
        /// <summary>Seconds each frame is shown.</summary>
        public float interval = 0.1f;
        /// <summary>Starts again from the first frame after the last.</summary>
        public bool loop;

        int current = -1;
        bool playing;
        float timer;

        /// <summary>Frame shown; setting -1 hides the Image and stops the animation.</summary>
        public int image
        {
            get { return current; }
            set
            {
                current = (value < 0 || value >= sprites.Count) ? -1 : value;
                if (current < 0) playing = false;
                Image img = GetComponent<Image>();
                if (img == null) return;
                if (current >= 0) img.sprite = sprites[current];
                img.enabled = current >= 0;
            }
        }

        /// <summary>Runs the frames from the first one.</summary>
        public void Play()
        {
            timer = 0;
            image = 0;
            playing = current == 0;
        }

        void Update()
        {
            if (!playing || interval <= 0) return;
            timer += Time.deltaTime;
            int frame = current;
            while (playing && timer >= interval)
            {
                timer -= interval;
                if (frame + 1 < sprites.Count) frame++;
                else if (loop) frame = 0;
                else playing = false;
            }
            if (frame != current)
            {
                bool keep = playing;
                image = frame;
                playing = keep;
            }
        }
    }
}
