/*
 * Picks the character's pose from a result: VeryGood and Good show Ok, Bad shows Ng, and other
 * results change nothing.
 */
namespace Stem {
	public class ResultChara : Chara {
		/// <summary>
		/// 設定
		/// </summary>
		public void Set(Result result) {
			switch (result) {
				case Result.VeryGood: {
					Set(CharaStatus.Pose.Ok);
				} break;
				case Result.Good: {
					Set(CharaStatus.Pose.Ok);
				} break;
				case Result.Bad: {
					Set(CharaStatus.Pose.Ng);
				} break;
			}
		}
	}
}
