/*
 * Plain 2D point with static helpers for straight-line distance, the heading in degrees from one
 * point to another, and the unsigned turn between two consecutive headings.
 */
using UnityEngine;

namespace Stem {
    public class Coord
    {
        public const float Rad2Deg = 180.0f / 3.1415926535897932384626433832795f;
	    public const float Deg2Rad = 3.1415926535897932384626433832795f / 180.0f;

        public float x {get; set;}
        public float y {get; set;}

        public Coord(float x=0.0f, float y=0.0f){
            this.x = x;
            this.y = y;
        }

        public static float Distance(Coord c1, Coord c2)
        {
            var w1 = c2.x - c1.x;
            var h1 = c2.y - c1.y;
            return Mathf.Sqrt((w1 * w1) + (h1 * h1));
        }

        public static float Direction(Coord c1, Coord c2)
		{
			var w1 = c2.x - c1.x;
			// Heading is counterclockwise from +x, in [0, 360): from (0,0) to (0,-1), Atan2 gives
			// -90, the loop adds 360 and the result is 270.
			var deg = Mathf.Atan2(c2.y - c1.y, w1) * Rad2Deg;
            for (;deg < 0.0f; deg += 360.0f) {}
            deg = deg % 360.0f;
			return deg;
		}
		
		/// <summary>
		/// Turn at c2 between the headings c1 to c2 and c2 to c3, folded into [0, 180]: headings
		/// 350 and 10 differ by 340, which gives 20.
		/// </summary>
		public static float Nasukaku(Coord c1, Coord c2, Coord c3)
		{
			var d1 = Direction(c1, c2);
			var d2 = Direction(c2, c3);
			var angle = Mathf.Abs(d1 - d2);
			return Mathf.Min(angle, 360.0f - angle);
		}

    }
}
