/*
 * Keeps a comma-separated list of ids in PlayerPrefs under KEY. Save reads the list, appends the
 * id only if it is absent, then writes and flushes it. The returned state holds the full list and
 * whether it changed. Delete removes the whole list.
 */
using UnityEngine;

namespace Stem.record{
	public class RecordResultState{
		public bool update = false;
		public string data = null;
	}

	public class Record{
		public const string KEY = "Stem";

		public static RecordResultState Save(string id){
			string newValue = Load ();
			var state = new RecordResultState ();
			state.update = false;
			// Only an id saved as a whole entry counts as saved.
			if (System.Array.IndexOf (newValue.Split (','), id) < 0) {
				// When no key is stored yet, the id starts the list, so there is no leading comma.
				if (!PlayerPrefs.HasKey (KEY)) {
					newValue = id;
				} else {
					newValue = newValue + "," + id;
				}

				PlayerPrefs.SetString (KEY, newValue);
				PlayerPrefs.Save ();
				state.update = true;
			}
			state.data = newValue;
			Debug.LogFormat("セーブ : {0}", newValue);
			return state;
		}

		public static string Load(){
			string newValue = PlayerPrefs.GetString (KEY);
			Debug.LogFormat ("ロード : {0}", newValue);
			return newValue;
		}

		public static void Delete(){
			PlayerPrefs.DeleteKey (KEY);
		}
	}
}
