/*
 * Shows a character on an Image by swapping sprites. Init picks the CharaState whose id matches
 * and shows its idle sprite. Set switches between that state's idle, ok and ng sprites. Each
 * change resizes the Image to the sprite's native size. CharaState is the serialized set of three
 * sprites for one character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Stem
{
    public class Chara : MonoBehaviour
    {
        [SerializeField]
        protected List<CharaState> list;
        protected CharaState currentChara;

        protected virtual void OnDestroy()
        {
            list = null;
            currentChara = null;
        }

        public void Init(CharaStatus.ID id)
        {
            // The loop does not stop at a match, so with duplicate ids the last entry wins; with
            // no match, currentChara keeps its earlier value.
            foreach(var c in list)
            {
                if(c.id == id)
                {
                    GetComponent<Image>().sprite = c.idle;
                    currentChara = c;
                }
            }
            GetComponent<Image>().SetNativeSize();
        }

        public void Set(CharaStatus.Pose pose)
        {
            switch(pose)
            {
                case CharaStatus.Pose.Idle:
                    GetComponent<Image>().sprite = currentChara.idle;
                    break;
                case CharaStatus.Pose.Ok:
                    GetComponent<Image>().sprite = currentChara.ok;
                    break;
                case CharaStatus.Pose.Ng:
                    GetComponent<Image>().sprite = currentChara.ng;
                    break;
            }
            // Poses not listed in the switch keep the current sprite, but the Image is still
            // resized.
            GetComponent<Image>().SetNativeSize();
        }
    }

    [System.Serializable]
    public class CharaState
    {
        public CharaStatus.ID id;
        public Sprite idle;
        public Sprite ok;
        public Sprite ng;
    }
}
