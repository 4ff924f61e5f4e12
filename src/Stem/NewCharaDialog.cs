/*
 * Shows a new-character popup for the character picked by Set, which needs to run before Open so
 * current is filled. After a one-second delay it animates the image and plays a sound, switches
 * from the closed to the open sprite, runs the callback, plays a second sound, then enables the
 * backdrop button.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt.sound;

namespace Stem
{
	public class NewCharaDialog : MonoBehaviour
	{
		[SerializeField]
		private List<NewCharaState> list;
		[SerializeField]
		private Image chara;
		[SerializeField]
		private Image black;
		private NewCharaState current;
		public bool Enabled { set{ this.black.GetComponent<Button>().interactable = value; } }
		public Action onClicked;
		void OnDestroy()
		{
			base.StopAllCoroutines();
			this.list = null;
			this.chara = null;
			this.black = null;
			this.onClicked = null;
		}
		public void Open( Action callBack )
		{
			base.gameObject.SetActive( true );
			// Sizes the image to the closed sprite Set assigned, and the open sprite later keeps
			// this size.
			this.chara.SetNativeSize();
			this.Enabled = false;
			base.StartCoroutine( "OpenRoutine", callBack );
		}
		IEnumerator OpenRoutine( Action callBack )
		{
			this.chara.enabled = false;
			yield return new WaitForSeconds( 1 );
			this.chara.GetComponent<Animation>().Play( "newChara" );
			this.chara.enabled = true;
			yield return SoundPlayer.instance.PlaySoundRoutine( "SE_NEW_CHARA" );
			this.chara.sprite = this.current.open;
			if( callBack != null ) callBack();
			yield return SoundPlayer.instance.PlaySoundRoutine( "SE_HUNGRY" );
			this.Enabled = true;
		}
		public void Close()
		{
			base.gameObject.SetActive( false );
		}
		public void Set( CharaStatus.ID id )
		{
			foreach( var obj in this.list )
			{
				// Takes the first entry with a matching id, and if none matches, current and the
				// sprite keep their previous values.
				if( obj.id != id ) continue;
				this.current = obj;
				this.chara.sprite = obj.close;
				break;
			}
		}
		public void OnClicked()
		{
			if( this.onClicked != null ) this.onClicked();
			this.onClicked = null;
		}
	}
}
