using UnityEngine;
using jp.co.spoke.tbt.anime;

namespace Stem
{
    /// <summary>
    /// Base of the kitchen chefs: holds the foods handed to it under foodContainer and plays its
    /// working animation.
    /// Scene fields: foodContainer (GameObject the foods are put under), anime (the chef's
    /// ImageAnime; taken from this object when left empty).
    /// </summary>
    public class Chef : MonoBehaviour
    {
        [SerializeField] protected GameObject foodContainer;
        [SerializeField] ImageAnime anime;

        bool enabledFood;

        /// <summary>
        /// Whether the animation is playing.
        /// </summary>
        public bool isPlay { get; private set; }

        /// <summary>
        /// Whether the foods this chef holds take taps.
        /// </summary>
        public virtual bool Enabled
        {
            get { return enabledFood; }
            set
            {
                enabledFood = value;
                foreach (Transform child in foodContainer.transform)
                {
                    FoodIcon icon = child.GetComponent<FoodIcon>();
                    if (icon != null)
                    {
                        icon.Enabled = value;
                    }
                }
            }
        }

        protected virtual void Awake()
        {
            if (anime == null)
            {
                anime = GetComponent<ImageAnime>();
            }
        }

        protected virtual void OnDestroy()
        {
            foodContainer = null;
            anime = null;
        }

        /// <summary>
        /// Puts the food under foodContainer where it stands on the screen.
        /// </summary>
        public void SetFood(GameObject food)
        {
            food.transform.SetParent(foodContainer.transform, true);
        }

        /// <summary>
        /// Destroys every food under foodContainer.
        /// </summary>
        public void RemoveFoods()
        {
            Transform container = foodContainer.transform;
            for (int i = container.childCount - 1; i >= 0; i--)
            {
                Destroy(container.GetChild(i).gameObject);
            }
        }

        public void Play()
        {
            isPlay = true;
            if (anime != null)
            {
                anime.Play();
            }
        }

        /// <summary>
        /// Stops the animation on its first frame, or hides the chef's image when hide is true.
        /// Frame -1 is what stops an ImageAnime.
        /// </summary>
        public void Stop(bool hide)
        {
            isPlay = false;
            if (anime != null)
            {
                anime.image = -1;
                if (!hide) anime.image = 0;
            }
        }
    }
}
