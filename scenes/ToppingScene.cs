using UnityEngine;

namespace Stem.Scenes
{
	static class ToppingScene
	{
		public static void Build()
		{
		}
	}
}
