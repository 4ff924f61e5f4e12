using System.Collections.Generic;
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.button.ui;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>
	/// "order": the order menu. OrderStage with its BGM, the top button, the character scroll of 32
	/// order buttons "Order@Boy1" … "Order@Alien4" (level-major: child chara + level × 8, as
	/// InitStage indexes them), OpenCharaManager listing each character's four, and the OrderDialog
	/// with its Make button.
	/// </summary>
	static class OrderScene
	{
		const float Spacing = 20;

		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			OrderStage stage = canvas.AddComponent<OrderStage>();
			OpenCharaManager open = canvas.AddComponent<OpenCharaManager>();
			Kit.Set(stage, "id", SceneStatus.ID.Order);
			Kit.Set(stage, "bgm", Kit.Bgm(canvas, "BGM_ORDER"));

			int charas = CharaStatus.countID, levels = System.Enum.GetNames(typeof(Level)).Length;
			float width = charas * levels * (OrderStageStatus.CHARA_ORDER_WIDTH + Spacing) - Spacing;
			GameObject view = Kit.Ui("CharaView", canvas.transform, 0, -100, 2048, 600);
			GameObject content = Kit.Ui("CharaScroll", view.transform, -1024, 0, width, 500);
			((RectTransform)content.transform).pivot = new Vector2(0, 0.5f);
			content.AddComponent<HorizontalLayoutGroup>().spacing = Spacing;
			UIScrollSoundButton scroll = content.AddComponent<UIScrollSoundButton>();
			scroll.sound = "SE_SCROLL";
			Kit.Set(stage, "charaScroll", scroll);

			List<OpenCharaState> charaList = new List<OpenCharaState>();
			for (int c = 0; c < charas; c++) charaList.Add(new OpenCharaState { id = (CharaStatus.ID)c, button = new List<OrderCharaButton>() });
			for (int level = 0; level < levels; level++)
				for (int c = 0; c < charas; c++)
					charaList[c].button.Add(OrderButton(stage, content.transform, (CharaStatus.ID)c, level));
			Kit.Set(open, "charaList", charaList);

			GameObject top = Kit.Button("Button@Top", canvas.transform, stage.OnClickedTop, -900, 650, 150, 150).gameObject;
			top.AddComponent<TopButton>();
			Kit.Move(top, 0, 300);
			Kit.Set(stage, "topButton", top.GetComponent<Button>());

			OrderDialog dialog = Parts.OrderDialog(canvas.transform, stage.OnClickedOrderClose);
			Kit.Set(stage, "orderDialog", dialog);
			Kit.Set(stage, "makeButton", Kit.Button("Button@Make", dialog.transform.Find("OrderPanel"), stage.OnClickedMake, 0, -450, 400, 150));
		}

		/// <summary>The order button of a character and level (0 = Stage1): its recipe R(4c + level + 1).</summary>
		static OrderCharaButton OrderButton(OrderStage stage, Transform parent, CharaStatus.ID chara, int level)
		{
			string name = chara.ToString() + (level + 1);
			Image image = Kit.Image("Order@" + name, parent, "order_" + name, 0, 0, OrderStageStatus.CHARA_ORDER_WIDTH, 500);
			image.gameObject.AddComponent<Button>();
			OrderCharaButton button = image.gameObject.AddComponent<OrderCharaButton>();
			Kit.Set(button, "orderStage", stage);
			Kit.Set(button, "id", chara);
			Kit.Set(button, "order", RecipeData.ToID((int)chara * 4 + level + 1));
			Kit.Set(button, "okImage", Kit.Sprite("order_" + name + "_ok", (int)OrderStageStatus.CHARA_ORDER_WIDTH, 500));
			Kit.Set(button, "state", Parts.Changer("State", image.transform, 180, 180, "state_new", "state_clear"));
			return button;
		}
	}
}
