/*
 * Two enums naming target systems: Device gives explicit values 0 to 16, including Kindle.
 * Platform numbers its members implicitly and has no Kindle, so from Tizen onward the two enums'
 * numbers differ by one.
 */
using UnityEngine;

namespace Spoke.Native {
	public enum Device {
		Unknown = 0,
		Windows = 1,
		Mac = 2,
		Linux = 3,
		iOS = 4,
		Android = 5,
		Kindle = 6,
		Tizen = 7,
		AppleTV = 8,
		SamsungTV = 9,
		Wii = 10,
		PS3 = 11,
		PS4 = 12,
		Xbox360 = 13,
		XboxOne = 14,
		WindowsStore = 15,
		WebGL = 16
	}

	public enum Platform {
		Unknown,
		Windows,
		Mac,
		Linux,
		iOS,
		Android,
		Tizen,
		AppleTV,
		SamsungTV,
		Wii,
		PS3,
		PS4,
		Xbox360,
		XboxOne,
		WindowsStore,
		WebGL,
	}
}
