/*
 * Canvas that loads a texture and rescales itself uniformly until fitSize is reached on the
 * tighter axis: scale (2, 4) with fitSize (1, 1) becomes (0.5, 1).
 */
using UnityEngine;

namespace Stem
{
    public class Pad : PadCanvas
    {
        [SerializeField]
        protected Vector2 fitSize = new Vector2(0, 0);

        void Awake()
        {
            PadAwake();
            SortingOrder = 10;
        }

        public void Set(Texture2D tex)
        {
            LoadTexture(tex);
            float fitScaleX = fitSize.x / transform.localScale.x;
            float fitScaleY = fitSize.y / transform.localScale.y;
            transform.localScale *= fitScaleX < fitScaleY ? fitScaleX : fitScaleY;
        }
    }
}
