/*
 * A chef that carries food off. StartServe plays the serve sound and animation, then tweens this
 * object linearly to a given x over two seconds. EndServe stops both and puts the parent back
 * where Awake found it. Set appends food, which can then be read or taken out by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jp.co.spoke.tbt.sound;

namespace Stem
{
    public class ServeChef : Chef
    {
        [SerializeField] AudioSource serveSound;

        protected List<GameObject> foodList = new List<GameObject>();

        Vector3 defaultPosition;

        public int numChildren
        {
            get
            {
                int ret = 0;
                for (int i = 0; i < foodList.Count; i++)
                {
                    if (foodList[i] != null)
                    {
                        ret++;
                    }
                }
                return ret;
            }
        }

        public GameObject GetChild(int index)
        {
            return foodList[index];
        }

        public GameObject GetChildAndRemove(int index)
        {
            GameObject obj = foodList[index];
            // Removes the first occurrence, so later items shift down one index.
            foodList.Remove(obj);
            return obj;
        }

        public Vector3 parentPosition
        {
            set { this.transform.parent.position = value; }
        }

        protected override void Awake()
        {
            base.Awake();

            // Captured once here; the parentPosition setter moves the parent, and EndServe returns
            // it to this point.
            defaultPosition = this.transform.parent.position;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            foodList = null;
        }

        public IEnumerator StartServe(float X)
        {
            PlaySound();

            Play();

            // Yielding the Move enumerator makes the calling coroutine wait until the tween ends.
            yield return Move(X);
        }

        public void EndServe()
        {
            StopSound();

            Stop(false);

            transform.parent.position = defaultPosition;
        }

        public void PlaySound()
        {
            SoundPlayer.instance.PlaySound(serveSound);
        }

        public void StopSound()
        {
            SoundPlayer.instance.StopSound(serveSound);
        }

        public IEnumerator Move(float X)
        {
            // Only x is tweened; y and z stay as they are.
            iTween.MoveTo(transform.gameObject, iTween.Hash(
                "x", X,
                "time", 2f,
                "easetype", "linear"
                ));

            while (iTween.Count(transform.gameObject) > 0)
            {
                yield return null;
            }
        }

        public void Set(GameObject food, int index = 0, bool tween = false)
        {
            // A negative index skips the add. Any other value appends food at the end of the list.
            if (index < 0) return;

            if (foodList == null)
            {
                foodList = new List<GameObject>();
            }

            foodList.Add(food);

            SetFood(food);
        }

        public void Remove(Food food)
        {
            // The object stays in foodList. Once Unity finishes the destroy at the end of the
            // frame, numChildren's null check stops counting it.
            Destroy(food.gameObject);
        }
    }
}
