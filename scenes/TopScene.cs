/*
 * Builds the title scene: the city and title images, then a TopStage with its id and music. Each
 * of its three buttons, made by the Button helper, calls the same stage.OnClickedButton with the
 * button itself, and the stage can tell them apart that way.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>"top": the title with its three buttons, each wired to OnClickedButton(itself).</summary>
	static class TopScene
	{
		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			Image city = Kit.Image("City", canvas.transform, "city", 0, -400, 2048, 600);
			city.gameObject.AddComponent<CityImage>();
			Kit.Image("Title", canvas.transform, "title", 0, 300, 1200, 500);

			TopStage stage = canvas.AddComponent<TopStage>();
			Kit.Set(stage, "id", SceneStatus.ID.Top);
			Kit.Set(stage, "bgm", Kit.Bgm(canvas, "BGM_TOP"));
			Kit.Set(stage, "freeStartButton", Button(stage, canvas, "Button@FreeStart", -450));
			Kit.Set(stage, "gamestartButton", Button(stage, canvas, "Button@GameStart", 450));
			Kit.Set(stage, "helpButton", Button(stage, canvas, "Button@Support", 900, 650, 150));
		}

		/// <summary>
		/// Height is always half of size. The two start buttons are 400 by 200 at y -250, and the
		/// support button is 150 by 75 at (900, 650).
		/// </summary>
		static Button Button(TopStage stage, GameObject canvas, string name, float x, float y = -250, float size = 400)
		{
			Button button = Kit.Button(name, canvas.transform, null, x, y, size, size / 2);
			// A persistent listener whose argument is this button, so one shared handler receives
			// whichever button was pressed.
			UnityEventTools.AddObjectPersistentListener<Button>(button.onClick, stage.OnClickedButton, button);
			return button;
		}
	}
}
