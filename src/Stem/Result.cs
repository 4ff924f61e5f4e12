namespace Stem {
	/// <summary>
	/// 判定結果. NoJudge is the default, before any judgement or outside order play.
	/// </summary>
	public enum Result {
		NoJudge,
		VeryGood,
		Good,
		Bad,
	}
}
