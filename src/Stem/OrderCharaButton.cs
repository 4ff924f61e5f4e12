/*
 * A character order button. A click passes its id and order code to OrderStage.OnClickedChara.
 * SetState shows the cleared marker and the okImage sprite once ProgressManager reports the order
 * cleared. Enabled, set by OpenCharaManager, locks or unlocks the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using jp.co.spoke.tbt;

namespace Stem
{
    public class OrderCharaButton : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] OrderStage orderStage;
        [SerializeField] CharaStatus.ID id;
        [SerializeField] string order;
        [SerializeField] Sprite okImage;
        [SerializeField] ImageChanger state;

        public bool Enabled
        {
            // Write-only. It expects Button and Image components on this object, and when locking
            // it also hides the state marker.
            set
            {
                GetComponent<Button>().interactable = value;
                GetComponent<Image>().raycastTarget = value;
                state.gameObject.SetActive(value);
            }
        }

        public string GetOrder()
        {
            return order;
        }

        void OnDestroy()
        {
            orderStage = null;
            okImage = null;
            state = null;
        }

        public void OnPointerClick(PointerEventData e)
        {
            orderStage.OnClickedChara(id, order);
        }

        public void SetState()
        {
            if (!ProgressManager.GetIsClear(order))
            {
                state.image = 0;
            }
            else
            {
                state.image = 1;
                GetComponent<Image>().sprite = okImage;
            }
        }
    }
}
