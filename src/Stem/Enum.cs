/*
 * Shared enums: four stage levels, pad events and two play modes.
 */
namespace Stem {
	public enum Level{
		Stage1,
		Stage2,
		Stage3,
		Stage4
	}

	public enum PadEvent{
		None,
		End,
		Write,
	}

	public enum PlayMode{
		Order,
		Free,
	}
}
