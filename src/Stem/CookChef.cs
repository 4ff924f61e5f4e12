using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Stem
{
    /// <summary>
    /// The cut chef and the fire chef: one switch per board slot, and the cooking of the foods
    /// whose switch is on.
    /// Scene fields (besides Chef's): toggles (four Toggles, one per slot in slot order; each also
    /// has a CookToggle).
    /// </summary>
    public class CookChef : Chef
    {
        [SerializeField] List<Toggle> toggles;

        /// <summary>
        /// Switches take taps only while shown.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                foreach (Toggle toggle in toggles)
                {
                    toggle.GetComponent<CookToggle>().Enabled = value && toggle.GetComponent<Image>().enabled;
                }
            }
        }

        /// <summary>
        /// Shows or hides every switch; hidden switches take no taps.
        /// </summary>
        public bool ToggleVisible
        {
            set
            {
                foreach (Toggle toggle in toggles)
                {
                    CookToggle cook = toggle.GetComponent<CookToggle>();
                    cook.Visible = value;
                    if (!value)
                    {
                        cook.Enabled = false;
                    }
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            toggles = null;
        }

        public Toggle GetToggle(int index)
        {
            return toggles[index];
        }

        /// <summary>
        /// Switches it off, for a food taken off the board.
        /// </summary>
        public void Remove(Toggle toggle)
        {
            toggle.isOn = false;
        }

        /// <summary>
        /// Cooks the foods one after another, COOK_TIME each; a cut food that is fried becomes
        /// Cut_Fire, and its icon shows it.
        /// </summary>
        public IEnumerator StartCook(List<SelectFoodState> list, FoodStatus.State state)
        {
            Play();

            foreach (SelectFoodState s in list)
            {
                yield return new WaitForSeconds(CookingStatus.COOK_TIME);
                s.state = s.icon.ChangeStatus(state, true);
            }

            Stop(false);
        }
    }
}
