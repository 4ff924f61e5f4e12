using UnityEngine;

namespace Stem.Scenes
{
	static class RecipeScene
	{
		public static void Build()
		{
		}
	}
}
