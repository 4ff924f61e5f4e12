/*
 * Static drawing state shared by all callers. sortCount starts at DEFAULT_SORT and each Add raises
 * it by ADD_SORT (6, 8, 10 and so on), while stroke counts calls to Stroke. Reset restores
 * sortCount, currentColor and stroke, whereas ResetLayer and ResetStroke each reset only one of
 * them.
 */
using UnityEngine;

namespace Stem{
	public class PadStatus{
		public const int ADD_SORT = 2;
		public const int DEFAULT_SORT = 6;

		public static int sortCount = DEFAULT_SORT;
		public static Color currentColor = DEFAULT_COLOR;
		public static int stroke{
			private set; get;
		}

		public const int PEN_THICK = 8;

		public static Color DEFAULT_COLOR{
			get{
				Color color = Color.clear;
				color.a = 0;
				return color;
			}
		}

		public static void Add(){
			sortCount += ADD_SORT;
		}

		public static void Reset(){
			sortCount = DEFAULT_SORT;
			currentColor = DEFAULT_COLOR;
			stroke = 0;
		}

		public static void ResetLayer(){
			sortCount = DEFAULT_SORT;
		}

		public static void Stroke(){
			stroke += 1;
		}

		public static void ResetStroke(){
			stroke = 0;
		}
	}
}
