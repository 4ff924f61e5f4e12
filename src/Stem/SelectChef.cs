/*
 * A chef that holds selected food in numbered slots. Set fills the first empty slot or appends,
 * places the food at that slot's hole, either directly or by iTween, and starts the animation.
 * Remove empties a slot and stops the animation once no food is left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{
    public class SelectChef : Chef
    {
        [SerializeField] List<GameObject> holeList;

        /// <summary>
        /// A null entry marks a freed slot that the next Set reuses, so the other foods keep their
        /// indices and holes.
        /// </summary>
        protected List<GameObject> imageList = new List<GameObject>();
        Coroutine coroutine;

        public int numFood
        {
            get
            {
                int ret = 0;
                for (int i = 0; i < imageList.Count; i++)
                {
                    if (imageList[i] != null)
                    {
                        ret++;
                    }
                }
                return ret;
            }
        }

        protected virtual Vector3 GetFoodPosition(int index)
        {
            return holeList[index].transform.position;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            imageList = null;
            holeList = null;
        }

        void OnDisable()
        {
            if (coroutine != null) StopCoroutine(coroutine);
            coroutine = null;
        }

        public int Set(GameObject food, bool tween = false, Action<int> cbk = null)
        {
            // For example, with slots [A, null, C], D goes into slot 1 and hole 1. With no null
            // slot, D is appended instead.
            int index = imageList.IndexOf(null);
            if (index < 0)
            {
                imageList.Add(food);
            }
            else
            {
                imageList[index] = food;
            }

            //今フライパンの中にある素材を全てだしているので撤去
            if (food == null)
            {
                // Nothing is placed or animated, and the returned 0 is not a slot index.
                return 0;
            }

            SetFood(food);

            // Appended food uses the last child index of foodContainer rather than its list
            // position.
            int id = index < 0 ? (foodContainer.transform.childCount - 1) : index;
            Vector3 posi = GetFoodPosition(id);

            if (!tween)
            {
                // Without a tween, only y comes from the hole; x and z are set to 0.
                food.transform.position = new Vector3(0, posi.y, 0);
            }
            else
            {
                // Only the latest tween coroutine is kept. If OnDisable stops it, cbk is never
                // called.
                coroutine = StartCoroutine(AddImageTweenRoutine(food, posi, cbk, id));
            }

            AnimeStatusUpdate(true);

            return id;
        }

        protected void AnimeStatusUpdate(bool flg)
        {
            if (flg && !isPlay)
            {
                Play();
            }
            else if (!flg)
            {
                Stop(false);
            }
        }

        protected IEnumerator AddImageTweenRoutine(GameObject image, Vector3 posi, Action<int> cbk, int index)
        {
            iTween.MoveTo(image, iTween.Hash("x", posi.x, "y", posi.y, "z", posi.z, "time", FoodStatus.SELECT_MOVE_TIME));
            while (iTween.Count(image) > 0)
            {
                yield return null;
            }

            if (cbk != null)
            {
                cbk(index);
            }
        }

        public void Remove(GameObject image)
        {
            // image must be in the list; otherwise IndexOf gives -1 and the indexer throws.
            // Setting the slot to null instead of removing it keeps the other slots on their
            // holes.
            imageList[imageList.IndexOf(image)] = null;
            AnimeStatusUpdate(numFood > 0);
        }
    }
}
