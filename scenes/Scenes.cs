// The scenes and prefabs of the game, built in code (see Kit.cs), registered with the engine
// stand-in under the names Core loads: the SceneStatus.ID names in lower case, plus "core" and "ui".
using UnityEngine.StandIn;

namespace Stem.Scenes
{
	public static class Scenes
	{
		/// <summary>Where RemoteConfigManager fetches the app config from: a setting, empty for none.</summary>
		public static string RemoteConfigUrl = "";

		public static void Register()
		{
			Player.RegisterScene("core", CoreScene.Build);
			Player.RegisterScene("ui", UiScene.Build);
			Player.RegisterScene("movie", MovieScene.Build);
			Player.RegisterScene("top", TopScene.Build);
			Player.RegisterScene("order", OrderScene.Build);
			Player.RegisterScene("cooking", CookingScene.Build);
			Player.RegisterScene("topping", ToppingScene.Build);
			Player.RegisterScene("result", ResultScene.Build);
			Player.RegisterScene("recipe", RecipeScene.Build);
			Player.RegisterScene("support", SupportScene.Build);
			FoodPrefabs.Register();
			Dialogs.Register();
		}
	}
}
