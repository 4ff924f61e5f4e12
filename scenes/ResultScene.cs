using UnityEngine;

namespace Stem.Scenes
{
	static class ResultScene
	{
		public static void Build()
		{
		}
	}
}
