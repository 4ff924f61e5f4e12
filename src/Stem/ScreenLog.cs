namespace Stem
{
	public class ScreenLog
	{
		/// <summary>
		/// Screen names sent to analytics. 1 is free play, 2 is order play.
		/// </summary>
		public class Value
		{
			static public string Top = "top";
			static public string Support = "support";
			static public string Order = "order";
			static public string Result = "result";
			static public string Cooking1 = "cooking1";
			static public string Cooking2 = "cooking2";
			static public string Topping1 = "topping1";
			static public string Topping2 = "topping2";
			static public string Recipe1 = "recipe1";
			static public string Recipe2 = "recipe2";
		}
	}
}
