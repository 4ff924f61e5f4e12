using UnityEngine;

namespace Stem {
	/// <summary>
	/// Makes objects from the prefabs under Resources. Lives in the "core" scene; no serialized
	/// fields.
	/// Prefab paths: foods "&lt;kind&gt;/food07" (kind "button", "icon", "food" or "recipe", the
	/// FoodStatus.ID number in two digits), other objects by name ("newCharaDialog",
	/// "completeDialog").
	/// </summary>
	public class ResourcesLoader : MonoBehaviour {
		public static ResourcesLoader instance;

		void Awake() {
			if (instance == null) {
				instance = this;
			}
		}

		void OnDestroy() {
			if (instance == this) {
				instance = null;
			}
		}

		/// <summary>
		/// The component T of a new food object; null when there is no such prefab.
		/// </summary>
		public T LoadFood<T>(FoodStatus.ID id, string kind) where T : Component {
			GameObject obj = LoadFood(id, kind);
			return obj != null ? obj.GetComponent<T>() : null;
		}

		public GameObject LoadFood(FoodStatus.ID id, string kind) {
			return LoadObject(kind + "/" + ConvertFoodName((int)id));
		}

		/// <summary>
		/// A new copy of the prefab at this Resources path, at the root of the scene.
		/// </summary>
		public GameObject LoadObject(string name) {
			GameObject prefab = Resources.Load<GameObject>(name);
			if (prefab == null) {
				Debug.LogErrorFormat("プレハブがありません : {0}", name);
				return null;
			}
			return Instantiate(prefab);
		}

		public void UnLoadAssets() {
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// The same names as Dish.ConvertFoodName: 7 gives "food07", 12 gives "food12".
		/// </summary>
		string ConvertFoodName(int id) {
			return (id >= 10) ? "food" + id : "food0" + id;
		}
	}
}
