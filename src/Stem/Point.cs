/*
 * A Coord that carries a pen state, ON by default. Clone makes a new Point with the same
 * coordinates and either the source's state or a given one.
 */
using UnityEngine;

namespace Stem {
	public class Point : Coord {
		public enum STATE { //ペン状態
			OFF = 0,
			ON = 1
		}

		public STATE state{ get; set; }

		public Point(float x = 0, float y = 0, STATE state = STATE.ON) : base(x, y) {
			this.state = state;
		}

		public Vector3 ToVector3(){
			return new Vector3(x, y);
		}

		public static Point Clone(Point src){
			return new Point(src.x, src.y, src.state);
		}

		public static Point Clone(Point src, STATE state){
			return new Point(src.x, src.y, state);
		}
	}
}
