using System.Collections.Generic;
using Spoke.Galrerel.Libs;
using UnityEngine;
using Xunit;

namespace Stem.Tests
{
	/// <summary>Parts no play reaches: the request parameters and the phones' screenshot bridges.</summary>
	public class PartsTests
	{
		public PartsTests() { Game.Fresh(); }

		[Fact]
		public void HttpParamsStampTheUrlAndEncodeTheCredential()
		{
			HttpParams plain = new HttpParams("http://host/app", "user:pass");
			Assert.Matches(@"^http://host/app\?t=\d{14}$", plain.url);
			Assert.Equal("dXNlcjpwYXNz", plain.basic);
			Assert.Matches(@"^http://host/app\?v=1&t=\d{14}$", new HttpParams("http://host/app?v=1").url);
			Assert.Null(new HttpParams().basic);
		}

		[Fact]
		public void PhoneCapturesAnswerAsTheirPluginsDo()
		{
			// Android: the device stand-in reads API level 0, below 29, so the storage permission is
			// asked; with no activity to ask, it is refused.
			List<string> android = new List<string>();
			CaptureScreenshotAndroid phone = new GameObject("Android").AddComponent<CaptureScreenshotAndroid>();
			phone.GetStatus(android.Add);
			Assert.Equal(new[] { "-1" }, android);
			// The capture callback waits for the plugin's word that the picture is saved.
			int saved = 0;
			phone.CaptureScreenShot(() => saved++);
			Assert.Equal(0, saved);
			phone.SendMessage("CompleteImageWriteToAlbum", "1");
			Assert.Equal(1, saved);

			// iOS: "-1" at once, then the plugin's answer once; the capture callback at once and on saving.
			CaptureScreenshot ios = new GameObject("iOS").AddComponent<CaptureScreenshot>();
			List<string> status = new List<string>();
			ios.GetStatus(status.Add);
			ios.SendMessage("OnGetStatus", "3");
			ios.SendMessage("OnGetStatus", "4");
			Assert.Equal(new[] { "-1", "3" }, status);
			int shots = 0;
			ios.CaptureScreenShot(() => shots++);
			ios.SendMessage("CompleteImageWriteToAlbum", "1");
			ios.SendMessage("CompleteImageWriteToAlbum", "1");
			Assert.Equal(2, shots);
		}
	}
}
