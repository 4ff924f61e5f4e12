/*
 * Builds the result scene as a canvas carrying a ResultStage, and hands the stage each object it
 * works with under a field name. The character's sprites are made in a loop over CharaStatus.ID,
 * and the ResultChara holding that list is then given to the stage. The result text and the
 * stomach get one sprite per judgement from Judged. The stomach's animation also gets a table that
 * maps each Result to one of the clips named here. The top and recipe buttons call the stage's
 * OnClickedTop and OnClickedRecipe.
 */
using System.Collections.Generic;
using jp.co.spoke.tbt.anime;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>
	/// "result": ResultStage with its top and recipe buttons, the hot-dog container, the character
	/// (idle/ok/ng for each of the eight) walking to its base, the result text, the stomach and the bite.
	/// </summary>
	static class ResultScene
	{
		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			ResultStage stage = canvas.AddComponent<ResultStage>();
			Kit.Set(stage, "id", SceneStatus.ID.Result);
			Kit.Set(stage, "bgm", Kit.Bgm(canvas, "BGM_RESULT"));

			Kit.Set(stage, "hotDogContainer", Kit.Ui("HotDogContainer", canvas.transform, -400, -300).transform);
			Kit.Set(stage, "charaBase", Kit.Ui("CharaBase", canvas.transform, -50, 100).transform);
			Image chara = Kit.Image("Chara", canvas.transform, null, 1400, 100, 600, 800);
			List<CharaState> charas = new List<CharaState>();
			// The loop adds one entry for every enum value. Each sprite name is built from the
			// value's name, so a value X looks up "chara_X_idle", "chara_X_ok" and "chara_X_ng".
			foreach (CharaStatus.ID id in System.Enum.GetValues<CharaStatus.ID>())
			{
				string name = "chara_" + id;
				charas.Add(new CharaState { id = id, idle = Kit.Sprite(name + "_idle"), ok = Kit.Sprite(name + "_ok"), ng = Kit.Sprite(name + "_ng") });
			}
			// The ResultChara is added here first, so the GetComponent on the next line finds this
			// same component.
			Kit.Set(chara.gameObject.AddComponent<ResultChara>(), "list", charas);
			Kit.Set(stage, "chara", chara.GetComponent<ResultChara>());

			ImageAnime bite = Kit.Image("Bite", canvas.transform, null, -400, -300, 400, 400).gameObject.AddComponent<ImageAnime>();
			bite.sprites = Kit.Sprites("bite1", "bite2", "bite3");
			Kit.Set(stage, "bite", bite);
			// The prefix "result_" makes Judged look up "result_verygood", "result_good" and
			// "result_bad".
			Kit.Set(stage, "resultTxt", Judged<ResultImage>(Kit.Image("ResultText", canvas.transform, null, 0, 500, 800, 300), "result_"));

			GameObject area = Kit.Ui("StomachArea", canvas.transform, 500, -200);
			Kit.Ui("base", area.transform, 0, 0);
			Image stomach = Kit.Image("Stomach", area.transform, null, 0, -600, 300, 300);
			ResultStomach stomachImage = Judged<ResultStomach>(stomach, "stomach_");
			Kit.Set(stomachImage, "anime", Kit.Animation(stomach.gameObject, Kit.Clip("full", 1f), Kit.Clip("half", 1f), Kit.Clip("ache", 1f)));
			// Each animeID must equal one of the clip names given to Kit.Animation just above
			// ("full", "half", "ache"). Otherwise a judgement points at a clip that does not
			// exist.
			Kit.Set(stomachImage, "animeState", new List<StomachAnimeState> {
				new StomachAnimeState { id = Result.VeryGood, animeID = "full" },
				new StomachAnimeState { id = Result.Good, animeID = "half" },
				new StomachAnimeState { id = Result.Bad, animeID = "ache" },
			});
			Kit.Set(stage, "stomach", stomach.gameObject);
			Kit.Set(stage, "stomachImage", stomachImage);

			Button top = Kit.Button("Top", canvas.transform, stage.OnClickedTop, -900, 650, 160, 160);
			top.gameObject.AddComponent<TopButton>();
			Kit.Move(top.gameObject, -400, 0, true);
			Kit.Set(stage, "topButton", top);
			Button recipe = Kit.Button("Recipe", canvas.transform, stage.OnClickedRecipe, 800, -550, 300, 150);
			Kit.Move(recipe.gameObject, 600, 0);
			Kit.Set(stage, "recipeButton", recipe);
		}

		/// <summary>An image with a sprite for each judgement (VeryGood, Good, Bad).</summary>
		static T Judged<T>(Image image, string prefix) where T : ResultImage
		{
			T judged = image.gameObject.AddComponent<T>();
			// The slot named "perfect" gets the sprite whose name ends in "verygood", so the names
			// of the slot and the sprite differ.
			Kit.Set(judged, "perfect", Kit.Sprite(prefix + "verygood"));
			Kit.Set(judged, "good", Kit.Sprite(prefix + "good"));
			Kit.Set(judged, "bad", Kit.Sprite(prefix + "bad"));
			return judged;
		}
	}
}
