/*
 * Builds a two-choice dialog from plain GameObjects at run time. ShowSelectDialog makes a root
 * with a Canvas and a half-transparent black Image, then adds the texts through AddText and the
 * buttons through AddButton. Each button destroys the root and then reports its fixed answer to
 * the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spoke.Project
{
    /// <summary>
    /// Dialogs built at run time.
    /// </summary>
    public class Dialog
    {
        /// <summary>
        /// Shows a panel with a title, a body and two buttons; callback(true) for yes, false for
        /// no. The panel is destroyed once answered.
        /// </summary>
        static public void ShowSelectDialog(string title, string body, string yes, string no, Action<bool> callback)
        {
            var root = new GameObject("SelectDialog");
            root.AddComponent<Canvas>();
            root.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);

            AddText(root.transform, "title", title, new Vector2(0, 150));
            AddText(root.transform, "body", body, new Vector2(0, 50));
            AddButton(root, "yes", yes, new Vector2(-150, -100), true, callback);
            AddButton(root, "no", no, new Vector2(150, -100), false, callback);
        }

        static Text AddText(Transform parent, string name, string value, Vector2 position)
        {
            var obj = new GameObject(name);
            // worldPositionStays is false, so the anchored position set below is taken relative to
            // the parent.
            obj.transform.SetParent(parent, false);
            var text = obj.AddComponent<Text>();
            text.text = value;
            // Adding the Text component gives the object a RectTransform, so this lookup finds
            // one.
            obj.GetComponent<RectTransform>().anchoredPosition = position;
            return text;
        }

        static void AddButton(GameObject root, string name, string label, Vector2 position, bool answer, Action<bool> callback)
        {
            var obj = new GameObject(name);
            obj.transform.SetParent(root.transform, false);
            obj.AddComponent<Image>();
            var button = obj.AddComponent<Button>();
            obj.GetComponent<RectTransform>().anchoredPosition = position;
            AddText(obj.transform, "label", label, Vector2.zero);

            // The lambda captures answer, so the yes button reports true and the no button false.
            // Both buttons destroy the same root.
            button.onClick.AddListener(() =>
            {
                // Destroy takes effect at the end of the frame, so the callback still runs after
                // it. A null callback only closes the dialog.
                UnityEngine.Object.Destroy(root);
                if (callback != null) callback(answer);
            });
        }
    }
}
