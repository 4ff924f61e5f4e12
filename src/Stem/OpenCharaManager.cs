/*
 * Unlocks character buttons by progress. Set turns the progress stage into a count of open
 * characters and takes that many from a fixed unlock order. It then refreshes every configured
 * button and enables it only if its character is in that open set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{
    [System.Serializable]
    public class OpenCharaState
    {
        public CharaStatus.ID id;
        public List<OrderCharaButton> button;
    }

    public class OpenCharaManager : MonoBehaviour
    {
        [SerializeField] List<OpenCharaState> charaList;

        void OnDestroy()
        {
            charaList = null;
        }

        public void Set(ProgressStatus.ID progress)
        {
            List<CharaStatus.ID> idList = new List<CharaStatus.ID>();

            int numOpen;
            // Default opens 2, each CharaNOpen opens N, Chara8Open and Complete open all 8, and
            // any other value opens none. For example, Chara4Open gives Boy, Girl, Gramma and Cat.
            switch (progress)
            {
                case ProgressStatus.ID.Default: numOpen = 2; break;
                case ProgressStatus.ID.Chara3Open: numOpen = 3; break;
                case ProgressStatus.ID.Chara4Open: numOpen = 4; break;
                case ProgressStatus.ID.Chara5Open: numOpen = 5; break;
                case ProgressStatus.ID.Chara6Open: numOpen = 6; break;
                case ProgressStatus.ID.Chara7Open: numOpen = 7; break;
                case ProgressStatus.ID.Chara8Open:
                case ProgressStatus.ID.Complete: numOpen = 8; break;
                default: numOpen = 0; break;
            }

            CharaStatus.ID[] openOrder =
            {
                CharaStatus.ID.Boy,
                CharaStatus.ID.Girl,
                CharaStatus.ID.Gramma,
                CharaStatus.ID.Cat,
                CharaStatus.ID.Ninja,
                CharaStatus.ID.Dinosaur,
                CharaStatus.ID.Monster,
                CharaStatus.ID.Alien,
            };

            for (int i = 0; i < numOpen; i++)
            {
                idList.Add(openOrder[i]);
            }

            foreach (OpenCharaState stateList in charaList)
            {
                bool isOpen = CheckOpen(stateList.id, idList);

                foreach (OrderCharaButton element in stateList.button)
                {
                    // SetState also runs for locked buttons; Enabled then hides their state marker
                    // and blocks clicks.
                    element.SetState();
                    element.Enabled = isOpen;
                }
            }
        }


        /// <summary>
        /// Linear membership test over at most eight ids.
        /// </summary>
        bool CheckOpen(CharaStatus.ID id, List<CharaStatus.ID> ids)
        {
            foreach (CharaStatus.ID checkID in ids)
            {
                if (id == checkID)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
