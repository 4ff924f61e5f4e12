namespace Stem {
	public class ProgressStatus {
		/// <summary>
		/// Each first clear of an order moves one step up to Chara8Open; Complete when every order
		/// is cleared. The values are compared as numbers, so keep them in this order.
		/// </summary>
		public enum ID {
			Default,
			Chara3Open,
			Chara4Open,
			Chara5Open,
			Chara6Open,
			Chara7Open,
			Chara8Open,
			Complete,
		}
	}
}
