/*
 * Shows a completion popup: Open activates it with the backdrop button disabled, then a coroutine
 * hides the text for one second, plays the "complete" animation and sound, runs the callback and
 * only then re-enables the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt.sound;

namespace Stem
{
	public class CompleteDialog : MonoBehaviour
	{
		[SerializeField]
		private Image txt;
		[SerializeField]
		private Button black;
		private bool Enabled{ set{ this.black.interactable = value; } }
		public Action onClicked;
		void OnDestroy()
		{
			this.txt = null;
			this.black = null;
			this.onClicked = null;
		}
		public void Open( Action callback )
		{
			base.gameObject.SetActive( true );
			this.Enabled = false;
			base.StartCoroutine( "OpenRoutine", callback );
		}
		IEnumerator OpenRoutine( Action callback )
		{
			this.txt.enabled = false;
			yield return new WaitForSeconds( 1 );
			this.txt.GetComponent<Animation>().Play( "complete" );
			this.txt.enabled = true;
			yield return SoundPlayer.instance.PlaySoundRoutine( "SE_COMPLETE" );
			if( callback != null ) callback();
			this.Enabled = true;
		}
		public void Close()
		{
			base.gameObject.SetActive( false );
		}
		public void OnClicked()
		{
			// The handler runs at most once per assignment; it is cleared after the call, so later
			// clicks do nothing until onClicked is set again.
			if( this.onClicked != null ) this.onClicked();
			this.onClicked = null;
		}
	}
}
