namespace Stem.Scenes
{
	/// <summary>The prefabs "newCharaDialog" and "completeDialog", which the order menu loads.</summary>
	static class Dialogs
	{
		public static void Register()
		{
		}
	}
}
