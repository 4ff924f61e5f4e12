/*
 * Audio channel identifiers, with NONE as the zero default.
 */
namespace Spoke.Galrerel.Libs {
	public enum AudioChannel {
		NONE = 0,
		BGM = 1,
		ME = 2,
		SE = 3,
		VE = 4,

	}
}
