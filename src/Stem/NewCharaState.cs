/*
 * Serializable pair of closed and open sprites for one character id.
 */
using UnityEngine;

namespace Stem
{
    [System.Serializable]
    public class NewCharaState
    {
        public CharaStatus.ID id;
        public Sprite close;
        public Sprite open;
    }
}
