using UnityEngine;

namespace Stem.Scenes
{
	static class OrderScene
	{
		public static void Build()
		{
		}
	}
}
