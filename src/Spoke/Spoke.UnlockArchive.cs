/*
 * Declares UnlockType with two members, More and Less.
 */
namespace Spoke {
	// 解錠の種類
	public enum UnlockType {
		More,
		Less
	}
}
