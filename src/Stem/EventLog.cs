/*
 * Names for analytics events, parameter keys and fixed level values; Log uses them to post the
 * post_score event with level and score parameters.
 */
namespace Stem
{
	public class EventLog
	{
		public class Event
		{
			static public string Score { get { return "post_score"; } }
		}

		public class Parameter
		{
			static public string Level { get { return "level"; } }
			static public string Score { get { return "score"; } }
		}

		public class Value
		{
			static public string Recipe = "recipe";
			static public string Result = "result";
		}
	}
}
