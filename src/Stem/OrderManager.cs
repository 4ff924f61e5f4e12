/*
 * Keeps the active order in static state: SetOrder stores the level, the recipe looked up by id
 * and the character, and Reset moves them into the prev properties before restoring defaults.
 */
using UnityEngine;

namespace Stem
{
	public class OrderManager
	{
		/// 受注項目
		public static Level currentLevel { get; private set; }
		public static RecipeState currentOrder { get; private set; }
		public static CharaStatus.ID currentChara { get; private set; }
		public static bool isCurrentOrderCleared
		{
			get{
				// With no order set, it counts as not cleared and progress isn't queried.
				if(currentOrder == null)
				{
					return false;
				}
				return ProgressManager.GetIsClear( currentOrder.id );
			}
		}

		/// 直近の受注項目
		public static Level prevLevel { get; private set; }
		public static RecipeState prevOrder { get; private set; }
		public static CharaStatus.ID prevChara { get; private set; }


		static public void SetOrder( Level level, string id, CharaStatus.ID chara )
		{
			currentLevel = level;
			currentOrder = RecipeData.GetData( id );
			currentChara = chara;
			Debug.LogFormat( "レベル : {0}, レシピID : {1}, キャラ : {2}, パーフェクト : {3}",
				level, id, chara, currentOrder.perfect );
		}

		/// <summary>
		/// 受注中のレベルをリセット
		/// 料理が終わった時にタイトルに戻るため
		/// </summary>
		static public void Reset()
		{
			// Copy before clearing so the finished order stays readable after returning to the
			// title.
			prevOrder = currentOrder;
			prevLevel = currentLevel;
			prevChara = currentChara;

			currentLevel = Level.Stage1;
			currentOrder = null;
			currentChara = CharaStatus.ID.Boy;
		}
	}
}
