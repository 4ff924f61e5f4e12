/*
 * Captures the screen on Android and hands the PNG bytes to a Java class for saving.
 * CaptureScreenShot stores the callback and starts the TakeScreenshot coroutine by name, which is
 * what lets Destroy stop it by the same name. The coroutine never runs the callback itself;
 * CompleteImageWriteToAlbum runs it and then clears it. GetStatus answers straight away from the
 * OS version and permission state, without using onGetStatus.
 */
using System;
using System.Collections;
using UnityEngine;
using Spoke.Native.Android;

public class CaptureScreenshotAndroid : MonoBehaviour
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
		StartCoroutine("TakeScreenshot");
	}

	private IEnumerator TakeScreenshot() {
		// A half-second pause comes before the shutter sound and the capture.
		yield return new WaitForSeconds(0.5F);

		//Audio effects play
		try {
			using (AndroidJavaObject audioSource = new AndroidJavaObject("android.media.MediaActionSound"))
			{
				// Any failure creating or playing the shutter sound is swallowed by the empty
				// catch, so the capture still goes ahead.
				audioSource.Call("play", audioSource.GetStatic<int>("SHUTTER_CLICK"));
			}
		}
		catch (Exception) {
		}
		//End audio effects
		yield return new WaitForEndOfFrame();

		// The screen is read after WaitForEndOfFrame so the frame is fully rendered. RGB24 drops
		// alpha, and false turns off mipmaps.
		int width = Screen.width;
		int height = Screen.height;

		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		// The name is the current tick count followed by .png.
		string screenShotName = System.DateTime.Now.Ticks.ToString() + ".png";

		using (AndroidJavaClass cls = new AndroidJavaClass("jp.co.spoke.stem.mylibrary.CaptureCallback"))
		{
			// The PNG bytes and the file name are passed as the two arguments of the static Save
			// method.
			cls.CallStatic("Save", new object[] { tex.EncodeToPNG(), screenShotName});
		}
		// The texture is released once its PNG bytes have been handed over.
		Destroy(tex);
	}

	/// <summary>
	/// フォト使用権限を確認する。
	/// </summary>
	public void GetStatus(Action<string> callback)
	{
		// Below API level 29, the WRITE_EXTERNAL_STORAGE permission state is reported. From 29 on
		// saving needs no such permission, so "0" is returned without checking.
		if ((Spoke.Native.Android.Application.GetVersion()) < 29)
		{
			// GetPermission's result is converted to its string form before it is handed to the
			// callback.
			callback(Spoke.Native.Android.Application.GetPermission("android.permission.WRITE_EXTERNAL_STORAGE").ToString());
		}
		else
		{
			callback("0");
		}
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
