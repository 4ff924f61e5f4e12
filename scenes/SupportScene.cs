using UnityEngine;

namespace Stem.Scenes
{
	static class SupportScene
	{
		public static void Build()
		{
		}
	}
}
