/*
 * Holds static play state, such as the play mode and character flags, and the two ways back from
 * play. ReturnTitle and ReturnOrder first clear the order, food and topping managers and dispose
 * of the completed-dish container, then ask Core for a faded scene change. Reset runs even if Core
 * drops the request because another change is in progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Stem;

namespace Stem
{
	public class GameManager
	{
		static public PlayMode playMode;
		static public bool isOpenChara;

		static public bool isOrderMode { get { return playMode == PlayMode.Order; } }
		/// <summary>
		/// All characters count as open once the saved progress reaches Chara8Open or more.
		/// </summary>
		static public bool isAllOpenChara { get { return ProgressManager.LoadProgress() >= ProgressStatus.ID.Chara8Open; } }

		static public bool isComplete;

		static public void Reset()
		{
			OrderManager.Reset();
			SelectFoodManager.Reset();
			ToppingManager.Reset();
			// Needs a live CompleteDishContainer, since instance is dereferenced directly.
			CompleteDishContainer.instance.Dispose();
		}

		static public void ReturnTitle(System.Action func = null)
		{
			Reset();
			Core.instance.SetScene(SceneStatus.ID.Top, true, func);
		}

		static public void ReturnOrder(System.Action func = null)
		{
			Reset();
			Core.instance.SetScene(SceneStatus.ID.Order, true, func);
		}
	}
}
