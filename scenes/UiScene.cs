/*
 * Builds the "ui" scene: a UI component with a quit dialog whose Yes and No buttons call its
 * OnClickedYes and OnClickedNo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>"ui": the quit dialog that a stage's top button opens.</summary>
	static class UiScene
	{
		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			UI ui = canvas.AddComponent<UI>();
			GameObject dialog = Kit.Image("QuitDialog", canvas.transform, "quit_dialog", 0, 0, 1200, 800).gameObject;
			Kit.Text("Message", dialog.transform, "Back to the title?", 0, 150);
			Kit.Set(ui, "quitDialog", dialog);
			Kit.Set(ui, "buttonYes", Kit.Button("Yes", dialog.transform, ui.OnClickedYes, -250, -200));
			Kit.Set(ui, "buttonNo", Kit.Button("No", dialog.transform, ui.OnClickedNo, 250, -200));
		}
	}
}
