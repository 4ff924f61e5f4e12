/*
 * Captures the screen on Windows and writes it as a PNG into a subfolder named after the product
 * under the user's Pictures folder. CaptureScreenShot stores the callback and starts the
 * TakeScreenshot coroutine by name. Once the file is written, the coroutine invokes the callback
 * with the folder path and then clears it. GetStatus always answers "0".
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class CaptureScreenshotWindows : MonoBehaviour
{
  private string _status = "0";
  private string _result = "0";
  private Action<string> onCapture;
  private void Destroy()
  {
    this.onCapture = null;
    StopCoroutine("TakeScreenshot");
  }

  /// <summary>
  /// スクリーンショットを撮影する。
  /// </summary>
  public void CaptureScreenShot(Action<string> callback)
  {
    this.onCapture = callback;
    StartCoroutine("TakeScreenshot");
  }

  private IEnumerator TakeScreenshot()
  {
    yield return new WaitForEndOfFrame();

    int width = Screen.width;
    int height = Screen.height;

    Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
    tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
    tex.Apply();

    byte[] screenShot = tex.EncodeToPNG();
    // The texture is destroyed right after encoding, since only the PNG bytes are needed from here
    // on.
    Destroy(tex);
    string fileName = System.DateTime.Now.Ticks.ToString() + ".png";

    // The folder is Pictures/productName.
    string filePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures), Application.productName);

    if(!Directory.Exists(filePath))
    {
      // The folder is created on the first capture if it does not exist yet.
      Directory.CreateDirectory(filePath);
    }

    File.WriteAllBytes(Path.Combine(filePath, fileName), screenShot);
    // The callback receives the folder, not the full file path.
    this.onCapture?.Invoke(filePath);
    this.onCapture = null;
  }

  /// <summary>
  /// フォト使用権限を確認する。
  /// </summary>
  public void GetStatus(Action<string> callback)
  {
    callback("0");
  }
}
