using System;
using System.Collections.Generic;
using Stem.record;

namespace Stem {
	/// <summary>
	/// Order play progress. Only the cleared order ids are saved (Record); the progress is worked
	/// out from how many of them there are, so the record is the one source of truth.
	/// </summary>
	public class ProgressManager {
		/// <summary>
		/// Number of orders: one per character and level, R001 to R032.
		/// </summary>
		static int recipeCount {
			get { return CharaStatus.countID * Enum.GetNames(typeof(Level)).Length; }
		}

		/// <summary>
		/// Records the order as cleared; a clear already recorded changes nothing.
		/// </summary>
		public static void SaveProgress(string id) {
			Record.Save(id);
		}

		public static bool GetIsClear(string id) {
			return LoadClearList().Contains(id);
		}

		/// <summary>
		/// One step per cleared order up to Chara8Open; Complete once all orders are cleared. E.g.
		/// 1 clear gives Chara3Open, 6 or more give Chara8Open.
		/// </summary>
		public static ProgressStatus.ID LoadProgress() {
			List<string> list = LoadClearList();
			int count = 0;
			for (int n = 1; n <= recipeCount; n++) {
				if (list.Contains(RecipeData.ToID(n))) {
					count++;
				}
			}

			if (count >= recipeCount) {
				return ProgressStatus.ID.Complete;
			}
			return (ProgressStatus.ID)Math.Min(count, (int)ProgressStatus.ID.Chara8Open);
		}

		static List<string> LoadClearList() {
			return new List<string>(Record.Load().Split(','));
		}
	}
}
