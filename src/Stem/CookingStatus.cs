using UnityEngine;

namespace Stem {
		/// <summary>
		/// Timings for the cooking animation, in seconds.
		/// </summary>
		public class CookingStatus {
				/// <summary>
				/// 1フレームの移動する時間
				/// </summary>
				public const float MOVE_TIME = 0.4f;
				/// <summary>
				/// 食材の移動のイージングタイプ
				/// </summary>
				public const string EASE_TYPE = "linear";
				/// <summary>
				/// 食材の移動との間隔
				/// </summary>
				public const float MOVE_INTERVAL = 0.1f;
				/// <summary>
				/// 1調理道具の調理時間
				/// </summary>
				public const float COOK_TIME = 1f;
				/// <summary>
				/// 出てる時間
				/// </summary>
				public const float SERVE_OUT_TIME = 3f;
		}
}
