/*
 * Holds the SE_CLICK constant, a string equal to its own name.
 */
namespace Stem
{
    public class ButtonStatus
    {
        public const string SE_CLICK = "SE_CLICK";
    }
}
