using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>The prefabs "newCharaDialog" and "completeDialog", which the order menu loads.</summary>
	static class Dialogs
	{
		public static void Register()
		{
			Player.RegisterPrefab("newCharaDialog", NewChara);
			Player.RegisterPrefab("completeDialog", Complete);
		}

		/// <summary>A new character, shown closed, then open; a tap on the black closes it.</summary>
		static GameObject NewChara()
		{
			GameObject root = Kit.Canvas("NewCharaDialog");
			NewCharaDialog dialog = root.AddComponent<NewCharaDialog>();
			Button black = Kit.Button("Black", root.transform, dialog.OnClicked, 0, 0, 2048, 1536);
			Image chara = Kit.Image("NewChara", root.transform, null, 0, 0, 600, 800);
			Kit.Animation(chara.gameObject, Kit.Clip("newChara", 1f));
			List<NewCharaState> list = new List<NewCharaState>();
			foreach (CharaStatus.ID id in System.Enum.GetValues<CharaStatus.ID>())
				list.Add(new NewCharaState { id = id, close = Kit.Sprite("chara_" + id + "_close"), open = Kit.Sprite("chara_" + id + "_open") });
			Kit.Set(dialog, "list", list);
			Kit.Set(dialog, "chara", chara);
			Kit.Set(dialog, "black", black.GetComponent<Image>());
			return root;
		}

		/// <summary>Every order cleared; a tap on the black closes it.</summary>
		static GameObject Complete()
		{
			GameObject root = Kit.Canvas("CompleteDialog");
			CompleteDialog dialog = root.AddComponent<CompleteDialog>();
			Button black = Kit.Button("Black", root.transform, dialog.OnClicked, 0, 0, 2048, 1536);
			Image text = Kit.Image("CompleteText", root.transform, "complete_text", 0, 0, 1200, 400);
			Kit.Animation(text.gameObject, Kit.Clip("complete", 1f));
			Kit.Set(dialog, "txt", text);
			Kit.Set(dialog, "black", black);
			return root;
		}
	}
}
