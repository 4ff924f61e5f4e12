/*
 * Sends screen views and score events to analytics. SaveScreen maps a scene id to a screen name
 * and uses play mode to choose between two names for the cooking, topping and recipe scenes. It
 * sends nothing for scenes it does not map. SaveRecipe and SaveResult each post the post_score
 * event through Firebase Analytics. The level parameter is recipe or result, and the score
 * parameter holds the recipe string or the Result value's name in lower case.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;

namespace Stem
{
    public class Log
    {
		static public void SaveScreen(SceneStatus.ID scene)
		{
			var name = "";
			switch(scene)
			{
				case SceneStatus.ID.Top: name = ScreenLog.Value.Top; break;
				case SceneStatus.ID.Support: name = ScreenLog.Value.Support; break;
				case SceneStatus.ID.Order: name = ScreenLog.Value.Order; break;
				case SceneStatus.ID.Result: name = ScreenLog.Value.Result; break;
				// Free play and order play log different screen names.
				case SceneStatus.ID.Cooking: name = GameManager.playMode == PlayMode.Free ? ScreenLog.Value.Cooking1 : ScreenLog.Value.Cooking2; break;
				case SceneStatus.ID.Topping: name = GameManager.playMode == PlayMode.Free ? ScreenLog.Value.Topping1 : ScreenLog.Value.Topping2; break;
				case SceneStatus.ID.Recipe: name = GameManager.playMode == PlayMode.Free ? ScreenLog.Value.Recipe1 : ScreenLog.Value.Recipe2; break;
			}

			// Unmapped scenes leave name empty, so they are neither printed nor sent.
			if(string.IsNullOrEmpty(name))return;

			Debug.LogFormat("ScreenLog : {0}", name);

			Spoke.AnalyticsManager.instance.SetScreen(name);
		}

		static public void SaveRecipe(string recipe)
		{
			var parameters = new List<Parameter>();
			// The level parameter tells recipe scores apart from result scores that share the same
			// event name.
			parameters.Add(new Parameter(EventLog.Parameter.Level, EventLog.Value.Recipe));
			parameters.Add(new Parameter(EventLog.Parameter.Score, recipe));

			Event(EventLog.Event.Score, parameters.ToArray());
		}

		static public void SaveResult(Result result)
		{
			var parameters = new List<Parameter>();
			parameters.Add(new Parameter(EventLog.Parameter.Level, EventLog.Value.Result));
			parameters.Add(new Parameter(EventLog.Parameter.Score, result.ToString().ToLower()));

			Event(EventLog.Event.Score, parameters.ToArray());
		}

		static void Event(string name, string parameter, string value)
		{
			FirebaseAnalytics.LogEvent(name, parameter, value);
		}

		static void Event(string name, Parameter[] parameter)
		{
			FirebaseAnalytics.LogEvent(name, parameter);
		}
    }
}
