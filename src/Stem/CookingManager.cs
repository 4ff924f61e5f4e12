/*
 * Runs one cooking sequence as a coroutine. It first stops the select chef, then takes the
 * selected foods through the cut chef, the fire chef and the serve chef in that order, and finally
 * calls the caller's callback. At each stage every non-null food icon is handed to that chef and
 * tweened to the chef's hat x. The cut and fire chefs cook only the foods whose toggle is on, and
 * the cooked states are copied back into SelectFoodManager by id. Chefs are read from the
 * CookingStage on the same GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{
    public class CookingManager : MonoBehaviour {

        [SerializeField] Transform serveTarget;

        Coroutine coroutine;

        /// <summary>
        /// Looked up again on every access, so a CookingStage must sit on this same GameObject.
        /// </summary>
        CookingStage cookingStage => GetComponent<CookingStage>();
        public SelectChef SelectChef { get { return cookingStage.chefs.SelectChef; } }
		public CookChef CutChef { get { return cookingStage.chefs.CutChef; } }
		public CookChef FireChef { get { return cookingStage.chefs.FireChef; } }
		public ServeChef ServeChef { get { return cookingStage.chefs.ServeChef; } }

        /// <summary>
        /// Each chef needs a direct child named hat; icons fly to that child's x position.
        /// </summary>
        float CutChefHatX => CutChef.transform.Find ("hat").position.x;
		float FireChefHatX => FireChef.transform.Find ("hat").position.x;
		float ServeChefHatX => ServeChef.transform.Find ("hat").position.x;

        CookChef GetCookChef (FoodStatus.State state) {
			switch (state) {
			case FoodStatus.State.Cut: return CutChef;
			case FoodStatus.State.Fire: return FireChef;
			}

			return null;
		}

        float GetChefHatX (ChefStatus.Type type) {
			switch (type) {
			case ChefStatus.Type.Cut:
				return CutChefHatX;
			case ChefStatus.Type.Fire:
				return FireChefHatX;
			case ChefStatus.Type.Serve:
				return ServeChefHatX;
			}

			// Any other type yields 0, so icons would move to x = 0.
			return 0;
		}

        void OnDestroy () {
			serveTarget = null;
		}

        void OnDisable () {
			if (coroutine != null) {
				StopCoroutine (coroutine);
			}
			coroutine = null;
			// Exceptions from iTween.Stop are swallowed so teardown carries on.
			try { iTween.Stop(); } catch {}
		}

        public void StartCooking (Action cbk) {
			// The handle is kept so OnDisable can stop the run; calling this again replaces the
			// handle without stopping an earlier run.
			coroutine = StartCoroutine (StartCookingRoutine (cbk));
		}

        IEnumerator StartCookingRoutine (Action cbk)
        {
			CompleteSelect ();

			yield return Cut ();
            yield return Fire();
            yield return Serve();

			if (cbk != null) {
				cbk ();
			}
		}

        void CompleteSelect () {
			SelectChef.Stop (false);
		}

        IEnumerator Cut ()
        {
			List<SelectFoodState> list = new List<SelectFoodState> ();
			for (int i = 0; i < SelectFoodManager.listCount; ++i) {
				SelectFoodState state = SelectFoodManager.GetListAt (i);
				if (state != null) {
					if (state.cut.isOn) {
						list.Add (state);
					}
					// Every non-null food goes to the chef, even when not toggled for cutting;
					// only the list decides what gets cooked.
					CutChef.SetFood (state.icon.gameObject);
				}
			}

			yield return MoveFood (ChefStatus.Type.Cut);
			yield return Cook (FoodStatus.State.Cut, list);
		}

        IEnumerator Fire ()
        {
			List<SelectFoodState> list = new List<SelectFoodState> ();
			for (int i = 0; i < SelectFoodManager.listCount; ++i) {
				SelectFoodState state = SelectFoodManager.GetListAt (i);
				if (state != null) {
					if (state.fire.isOn) {
						list.Add (state);
					}
					FireChef.SetFood (state.icon.gameObject);
				}
			}

			yield return MoveFood (ChefStatus.Type.Fire);
			yield return Cook (FoodStatus.State.Fire, list);
		}

        IEnumerator Serve () {
			for (int i = 0; i < SelectFoodManager.listCount; ++i) 
            {
				SelectFoodState state = SelectFoodManager.GetListAt (i);
				if (state != null) {
					ServeChef.Set (state.icon.gameObject, i, false);
				}
			}

			yield return MoveFood (ChefStatus.Type.Serve);

            GetComponent<CookingStage>().StopBGM();
            // The serve chef walks toward serveTarget's x, so serveTarget must still be assigned
            // here.
            yield return ServeChef.StartServe(serveTarget.position.x);
        }

		IEnumerator MoveFood (ChefStatus.Type type) {
			for (int i = 0; i < SelectFoodManager.listCount; ++i) {
				SelectFoodState state = SelectFoodManager.GetListAt (i);
				if (state != null) {
					// Icons move one at a time: each tween finishes, then MOVE_INTERVAL passes
					// before the next icon starts.
					yield return MoveToX (state.icon.gameObject, GetChefHatX (type));
					yield return new WaitForSeconds (CookingStatus.MOVE_INTERVAL);
				}
			}
		}

        IEnumerator MoveToX (GameObject target, float X)
        {
			iTween.MoveTo (
				target,
				iTween.Hash (
					"x", X,
                    "time", CookingStatus.MOVE_TIME,
                    "easetype", CookingStatus.EASE_TYPE
				)
			);
			// Polls every frame until no iTween is left running on the target.
			while (iTween.Count (target) > 0) {
				yield return null;
			}
		}

        //cook all food
		IEnumerator Cook (FoodStatus.State state, List<SelectFoodState> list) {
			// With nothing toggled for this stage, the chef is not started at all.
			if (list.Count == 0) {
				yield break;
			}
			yield return GetCookChef (state).StartCook (list, state);

			// Copies the chef's results back by id. For example, if the list holds a food with id
			// 3, the manager entry whose id is 3 takes its state. Setting j to list.Count stops
			// the search at the first match.
			for (int i = 0; i < SelectFoodManager.GetList ().Count; ++i) {
				if (SelectFoodManager.GetExist (i)) {
					for (int j = 0; j < list.Count; ++j) {
						SelectFoodState param = list [j];
						if (SelectFoodManager.GetListAt (i).id == param.id) {
							Debug.LogFormat ("{0} : {1}", param.id, param.state);
							SelectFoodManager.GetListAt (i).state = param.state;
							j = list.Count;
						}
					}
				}
			}
		}

        
    }

    /// <summary>
    /// Serializable so the four chef references can be set in the inspector.
    /// </summary>
    [Serializable]
    public class Chefs
    {
        public SelectChef SelectChef;

		public CookChef CutChef;

		public CookChef FireChef;

		public ServeChef ServeChef;
    }
}
