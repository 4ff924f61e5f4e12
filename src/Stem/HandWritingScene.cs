/*
 * Stores the latest pad event in status; a repeated id returns early, so status changes only on a
 * new event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Stem
{
    public class HandWritingScene : MonoBehaviour
    {
        [HideInInspector]
        public HandWritingPad hwp;

        [HideInInspector]
        public PadEvent status;

        public virtual void OnPadEvent(PadEvent id)
        {
            if (status == id)
            {
                return;
            }
            status = id;
        }
    }
}
