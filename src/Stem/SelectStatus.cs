/*
 * Static limit of four, equal to the slot count that SelectFoodManager.Reset creates.
 */
namespace Stem
{
    public class SelectStatus
    {
        public static readonly int SELECT_MAX = 4;
    }
}
