using jp.co.spoke.tbt;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>
	/// "recipe": the recipe card. RecipeStage with its CaptureScreenshotWindows on the canvas; the card
	/// (RecipeTxt rows select/cut/fire/serve/topping with judge marks, the dish picture and the name,
	/// each a PadResult quad beside its placeholder); the write, end and order buttons, the end dialog
	/// (Capture, EndGame, CloseEnd), the balloon and the new-character text, the OrderDialog; and, as a
	/// root of its own, the WriteNameDialog with its camera, background, buttons and the Draw pad.
	/// </summary>
	static class RecipeScene
	{
		static readonly string[] judges = { "judge_verygood", "judge_good", "judge_bad" };

		public static void Build()
		{
			Parts.MainCamera();
			GameObject canvas = Kit.Canvas();
			RecipeStage stage = canvas.AddComponent<RecipeStage>();
			canvas.AddComponent<CaptureScreenshotWindows>();
			Kit.Set(stage, "id", SceneStatus.ID.Recipe);
			Kit.Set(stage, "bgm", Kit.Bgm(canvas, "BGM_RECIPE"));

			GameObject card = Kit.Image("RecipeCard", canvas.transform, "recipe_card", 0, 0, 1800, 1300).gameObject;
			Kit.Set(stage, "recipeImage", Quad("RecipeImage", card.transform, "recipe_plate", -450, 200, 800, 400));
			PadResult name = Quad("RecipeName", card.transform, "recipe_name_here", -450, 520, 800, 160);
			Kit.Set(name, "fitSize", new Vector2(800, 160));
			Kit.Set(stage, "recipeName", name);
			Kit.Set(stage, "recipeTxt", Txt(card.transform));

			Button write = Kit.Button("Write", canvas.transform, stage.OnClickedWriteName, -450, 520, 200, 120);
			Kit.Image("buttonArea", write.transform, null, 0, 0, 900, 200).color = Color.clear;
			Kit.Set(stage, "writeButton", write);
			Kit.Set(stage, "orderButton", Kit.Button("Order", canvas.transform, stage.OnClickedOrder, 900, 650, 160, 160));
			Kit.Set(stage, "endButton", Kit.Button("End", canvas.transform, stage.OnClickedEnd, 850, -620, 300, 150));

			ImageChanger balloon = Parts.Changer("Fukidashi", canvas.transform, 500, 450, "fukidashi_good", "fukidashi_bad");
			Kit.Animation(balloon.gameObject, Kit.Clip("fukidashi", 0.5f));
			Kit.Set(stage, "fukidashi", balloon);
			ImageChanger chara = Parts.Changer("NewCharaTxt", canvas.transform, 0, -650, "newchara_coming", "newchara_try");
			Kit.Move(chara.gameObject, 0, -400);
			Kit.Set(stage, "newChara", chara);

			GameObject end = Kit.Image("EndDialog", canvas.transform, "end_dialog", 0, 0, 1000, 700).gameObject;
			Kit.Set(stage, "captureButton", Kit.Button("Capture", end.transform, stage.OnClickedCapture, -250, -150, 300, 150));
			Kit.Button("EndGame", end.transform, stage.OnClickedEndGame, 250, -150, 300, 150);
			Kit.Button("CloseEnd", end.transform, stage.OnClickedCloseDialog, 420, 270, 120, 120);
			Kit.Set(stage, "endDialog", end);
			Kit.Set(stage, "orderDialog", Parts.OrderDialog(canvas.transform, stage.OnClickedClose));

			GameObject dialog = Kit.Canvas("WriteNameDialog");
			WriteNameDialog writeDialog = dialog.AddComponent<WriteNameDialog>();
			Kit.Set(writeDialog, "targetCamera", Kit.Obj("WriteNameCamera", dialog.transform).AddComponent<Camera>());
			Kit.Set(writeDialog, "bg", Kit.Image("WriteNameBg", dialog.transform, "write_bg", 0, 0, 2048, 1536));
			Kit.Set(writeDialog, "completeButton", Kit.Button("WriteComplete", dialog.transform, stage.OnClickedCompleteWriteName, 300, -400, 300, 150));
			Kit.Set(writeDialog, "resetButton", Kit.Button("WriteReset", dialog.transform, stage.OnClickedResetWriteName, -300, -400, 300, 150));
			Kit.Set(stage, "writeDialog", writeDialog);
			Kit.Set(stage, "draw", Parts.Draw(dialog.transform, 0, 100, 1200, 400));
		}

		/// <summary>A PadResult quad (a MeshRenderer) of a size, beside its placeholder image.</summary>
		static PadResult Quad(string name, Transform card, string placeholder, float x, float y, float w, float h)
		{
			Image shown = Kit.Image(name + "Default", card, placeholder, x, y, w, h);
			GameObject quad = Kit.Ui(name, card, x, y, w, h);
			quad.AddComponent<MeshRenderer>();
			PadResult result = quad.AddComponent<PadResult>();
			Kit.Set(result, "defaultObject", shown.gameObject);
			return result;
		}

		/// <summary>RecipeTxt: a row per step, its sprite the number of foods, four slots and a judge mark.</summary>
		static RecipeTxt Txt(Transform card)
		{
			RecipeTxt txt = Kit.Ui("RecipeTxt", card, 450, 0, 800, 1200).AddComponent<RecipeTxt>();
			string[] steps = { "select", "cut", "fire", "serve", "topping" };
			for (int n = 0; n < steps.Length; n++)
			{
				string step = steps[n];
				ImageChanger row = Parts.Changer(step, txt.transform, 0, 480 - n * 240, Row(step));
				((RectTransform)row.transform).sizeDelta = new Vector2(800, 220);
				for (int slot = 1; slot <= 4; slot++)
				{
					if (step != "topping") Kit.Ui("txt0" + slot, row.transform, -300 + slot * 120, 0, 100, 100);
					else
					{
						Parts.Changer("txt0" + slot, row.transform, -300 + slot * 120, 30, "Ketchup", "Mustard", "Mayonnaise", "Choco");
						Parts.Changer("txt0" + slot + "_2", row.transform, -300 + slot * 120, -50, "amount_small", "amount_proper", "amount_alot");
					}
				}
				Parts.Changer("judge", row.transform, 330, 0, judges);
				Kit.Set(txt, step, row.transform);
			}
			return txt;
		}

		/// <summary>A row's sprites: its layout for 0 to 4 entries.</summary>
		static string[] Row(string step)
		{
			return new[] { step + "_0", step + "_1", step + "_2", step + "_3", step + "_4" };
		}
	}
}
