/*
 * Holds a judge result and four category points; misses stored as -1 count into the total.
 */
namespace Stem {
	public class ResultState {
		public Result result;
		public int selectPoint;
		public int cutPoint;
		public int firePoint;
		public int toppingPoint;

		public int GetTotalPoint() {
			return selectPoint + cutPoint + firePoint + toppingPoint;
		}
	}
}
