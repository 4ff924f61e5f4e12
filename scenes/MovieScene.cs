using UnityEngine;

namespace Stem.Scenes
{
	/// <summary>"movie": the opening, whose clip calls OnCompleteAnime at its end, and its Skip button.</summary>
	static class MovieScene
	{
		public const float Length = 4f;

		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			GameObject screen = Kit.Image("Movie", canvas.transform, "movie", 0, 0, 2048, 1536).gameObject;
			Movie movie = screen.AddComponent<Movie>();
			Kit.Set(movie, "id", SceneStatus.ID.Movie);
			Kit.Set(movie, "next", SceneStatus.ID.Top);
			Kit.Set(movie, "anime", Kit.Animation(screen, Kit.Clip("movie", Length, "OnCompleteAnime")));
			Kit.Button("Skip", canvas.transform, movie.OnClickedSkip, 850, -650);
		}
	}
}
