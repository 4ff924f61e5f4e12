/*
 * Entry width that OrderStage uses to compute the character scroll offset.
 */
namespace Stem
{
    public class OrderStageStatus
    {
        public const float CHARA_ORDER_WIDTH = 524;
    }
}
