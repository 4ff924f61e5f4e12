using jp.co.spoke.tbt.button.ui;
using Spoke.Contents;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>
	/// "support": the parents' page. Support on its canvas; the Parent page with a slide of two pages
	/// (the NPO link; the four app links, laid out one below the other) and its arrows; the Banner strip
	/// with the home button; the child lock on top. The link buttons start off: Parent turns on those
	/// whose URL the remote config holds.
	/// </summary>
	static class SupportScene
	{
		public static void Build()
		{
			GameObject canvas = Kit.Canvas("Support");
			Support support = canvas.AddComponent<Support>();
			Kit.Set(support, "canvas", canvas.GetComponent<Canvas>());

			Parent parent = Kit.Ui("Parent", canvas.transform, 0, 0, 2048, 1536).AddComponent<Parent>();
			GameObject container = Kit.Ui("Container", parent.transform, 0, 0, 2048, 1536);
			GameObject content = Kit.Ui("Slide", container.transform, 0, 0, 2048, 1536);
			content.AddComponent<HorizontalLayoutGroup>();
			UIScrollSlide slide = content.AddComponent<UIScrollSlide>();
			Kit.Set(support, "scroll", slide);
			Kit.Set(parent, "container", container.transform);
			Kit.Set(parent, "slide", slide);

			Transform npoPage = Page(content, "Page@Npo", "About the NPO that helps this app");
			Kit.Set(parent, "npo", Link(npoPage, "Button@Npo", parent.OnNpoApps));
			Transform appsPage = Page(content, "Page@Apps", "More apps for children");
			Kit.Set(parent, "rolypoly", Link(appsPage, "Button@Rolypoly", parent.OnDango));
			Kit.Set(parent, "princess", Link(appsPage, "Button@Princess", parent.OnPrincess));
			Kit.Set(parent, "dinosaur", Link(appsPage, "Button@Dinosaur", parent.OnDino));
			Kit.Set(parent, "train", Link(appsPage, "Button@Train", parent.OnTrain));

			Kit.Set(parent, "pageL", Kit.Button("Button@PageL", parent.transform, null, -900, 0, 120, 200));
			Kit.Set(parent, "pageR", Kit.Button("Button@PageR", parent.transform, null, 900, 0, 120, 200));

			GameObject strip = Kit.Ui("Banner", canvas.transform, 0, -668, 2048, 200);
			Banner banner = strip.AddComponent<Banner>();
			Kit.Set(banner, "canvasGroup", strip.AddComponent<CanvasGroup>());
			Kit.Button("Button@Home", strip.transform, banner.OnHome, -900, 0, 150, 150);

			support.childlock = Childlock(canvas.transform);
		}

		/// <summary>A page of the slide: a heading, then the links below it, the page as tall as they reach.</summary>
		static Transform Page(GameObject slide, string name, string heading)
		{
			GameObject page = Kit.Ui(name, slide.transform, 0, 0, 2048, 1536);
			page.AddComponent<ContainerSize>();
			Kit.Text("Heading", page.transform, heading, 0, 550, 1400, 150);
			return page.transform;
		}

		/// <summary>A link button below the previous one, off until the config gives its URL.</summary>
		static Button Link(Transform page, string name, UnityEngine.Events.UnityAction onClick)
		{
			Button button = Kit.Button(name, page, onClick, 0, 0, 800, 160);
			button.interactable = false;
			Kit.Set(button.gameObject.AddComponent<ChildPosition>(), "offsetY", 40f);
			return button;
		}

		/// <summary>The parents' gate: the question in words, ten digit buttons and a close button.</summary>
		static ChildlockManager Childlock(Transform canvas)
		{
			ChildlockManager manager = Kit.Ui("ChildlockManager", canvas, 0, 0, 2048, 1536).AddComponent<ChildlockManager>();
			GameObject panel = Kit.Image("Childlock", manager.transform, "childlock", 0, 0, 2048, 1536).gameObject;
			Kit.Set(manager, "panel", panel);
			Kit.Set(manager, "question", Kit.Text("Question", panel.transform, "", 0, 300, 1400, 150));
			for (int digit = 0; digit < 10; digit++)
			{
				Button button = Kit.Button("Number" + digit, panel.transform, null, -810 + digit * 180, -200, 160, 160);
				UnityEventTools.AddIntPersistentListener(button.onClick, manager.OnClickedNumber, digit);
			}
			Kit.Button("Button@Close", panel.transform, manager.OnClickedClose, 900, 650, 150, 150);
			return manager;
		}
	}
}
