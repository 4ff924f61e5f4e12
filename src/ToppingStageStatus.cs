/// <summary>
/// トッピングステージでのステータスを管理するクラス
/// </summary>
public class ToppingStageStatus {

	/// <summary>
	/// テーブルに料理がセットされるまでのディレイ
	/// </summary>
	public const float SET_DISH_DELAY = 0.5f;

	/// <summary>
	/// 店員がキッチンに入ってくる座標（外）
	/// </summary>
	public const float CHEF_IN_X = -700;

	/// <summary>
	/// 料理が追加されてからトッピングされるまでの時間
	/// </summary>
	public const float SET_FOOD_TIME = 0.5f;

	/// <summary>
	/// 初期状態でのデバッグテキストの表示項目
	/// </summary>
	public const string DEBUG_TXT_DEFAULT = "トッピングの量";
}
