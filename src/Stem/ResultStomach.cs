/*
 * Extends the result image with an animation chosen for each result from a serialized list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stem {
	// StomachAnimeState
	[Serializable]
	public class StomachAnimeState {
		public Result id;
		public string animeID;
	}

	// ResultStomach
	public class ResultStomach : ResultImage {
		[SerializeField]
		Animation anime;
		[SerializeField]
		List<StomachAnimeState> animeState;

		/// <summary>
		/// The first entry that matches the result and has a non-empty name plays; with no such
		/// entry, the animation's object is deactivated.
		/// </summary>
		public override void Set(Result result) {
			base.Set(result);
			for (int n = 0; n < animeState.Count; n++) {
				StomachAnimeState state = animeState[n];
				if (state.id == result) {
					if (state.animeID != "") {
						anime.Play(state.animeID);
						return;
					}
				}
			}
			anime.gameObject.SetActive(false);
		}
	}
}
