using jp.co.spoke.tbt.sound;
using Spoke;
using Spoke.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>"core": Core with its fader, debug text and background, and the managers beside it.</summary>
	static class CoreScene
	{
		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			Image background = Kit.Image("BackGround", canvas.transform, null, 0, 0, 2048, 1536);
			Text debugText = Kit.Text("DebugText", canvas.transform, "", -700, 700);
			GameObject container = Kit.Ui("CompleteDishContainer", canvas.transform);
			container.AddComponent<CompleteDishContainer>();
			Image fader = Kit.Image("Fader", canvas.transform, "fader", 0, 0, 2048, 1536);
			fader.color = Color.clear;
			fader.raycastTarget = false;
			fader.gameObject.AddComponent<CoreFader>();

			GameObject core = Kit.Obj("Core");
			Core system = core.AddComponent<Core>();
			Kit.Set(system, "fader", fader.GetComponent<CoreFader>());
			Kit.Set(system, "init", SceneStatus.ID.Movie);
			Kit.Set(system, "debugText", debugText);
			Kit.Set(system, "backGroundImage", background);
			core.AddComponent<AnalyticsManager>();
			Kit.Set(core.AddComponent<RemoteConfigManager>(), "url", Scenes.RemoteConfigUrl);
			core.AddComponent<FirebaseManager>();

			Kit.Obj("ResourcesLoader").AddComponent<ResourcesLoader>();
			Kit.Obj("SoundPlayer").AddComponent<SoundPlayer>();
		}
	}
}
