/*
 * Answers screenshot and photo-permission requests immediately: CaptureScreenShot runs its
 * callback at once, and GetStatus reports "-1" at once. The private handlers take string results,
 * store the status in _status, and invoke and then clear whichever callback is pending.
 */
using System;
using UnityEngine;
using Spoke.Native.iOS;

public class CaptureScreenshot : MonoBehaviour
{
	private string _status = "0";
	private string _result = "0";
	private Action onCapture;
	private Action<string> onGetStatus;
	private void Destroy()
	{
		this.onCapture = null;
		this.onGetStatus = null;
		StopCoroutine("TakeScreenshot");
	}

	/// <summary>
	/// スクリーンショット撮影のコールバックを設定して呼び出す。
	/// </summary>
	public void CaptureScreenShot(Action callback)
	{
		this.onCapture = callback;
		this.onCapture();
	}

	/// <summary>
	/// フォト使用権限を確認する。
	/// </summary>
	public void GetStatus(Action<string> callback)
	{
		this.onGetStatus = callback;
		// The status passed here is always "-1", and it is not written to _status.
		this.onGetStatus("-1");
	}

	/// <summary>
	/// フォト使用権限を確認の戻り値をうけとる
	/// </summary>
	private void OnGetStatus(string status)
	{
		this._status = status;
		if (this.onGetStatus != null)
		{
			this.onGetStatus(this._status);
		}
		// Cleared after the call so that a later status result cannot reach an old callback.
		this.onGetStatus = null;
	}

	/// <summary>
	/// フォト使用権限ダイアログ表示時のコールバック
	/// </summary>
	private void OnOpenDialog(string status)
	{
		this._status = status;
	}

	/// <summary>
	/// アルバムへの画像保存完了時のコールバック
	/// </summary>
	/// <param name="result">Result.</param>
	private void CompleteImageWriteToAlbum(string result) {
		// テキストの返却
		if (this.onCapture != null) {
			this.onCapture();
		}
		// 値の開放
		this.onCapture = null;
	}
}
