using UnityEngine;

namespace Stem.Scenes
{
	static class CookingScene
	{
		public static void Build()
		{
		}
	}
}
