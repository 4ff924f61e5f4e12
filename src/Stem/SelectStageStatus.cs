/*
 * Five string constants: one for food buttons, and one each for the select, cut, fire and serve
 * chefs.
 */
namespace Stem
{
    public class SelectStageStatus
    {
        public const string FOOD_BUTTONS = "food_buttons";
        public const string SELECTED_CHEF = "chef01_select";
        public const string CUT_CHECKS = "chef02_cut";
        public const string FIRE_CHECKS = "chef03_fire";
        public const string SERVE_CHEF = "chef04_serve";
    }
}
