/*
 * Wraps a Unity Toggle used as a cut or fire switch, letting callers hide its image, or block
 * clicks on both it and its first child.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt.button.ui;
using jp.co.spoke.tbt.anime;
using jp.co.spoke.tbt.sound;

namespace Stem {
		public class CookToggle : UIScaleButton {
				public bool isOn {
						get { return GetComponent<Toggle>().isOn; }
						set { GetComponent<Toggle>().isOn = value; }
				}

				public override bool Enabled {
						set {
								GetComponent<Image>().raycastTarget = value;
								transform.GetChild(0).GetComponent<Image>().raycastTarget = value;
						}
				}

				public bool Visible {
						set {
								GetComponent<Image>().enabled = value;
						}
				}
		}
}
