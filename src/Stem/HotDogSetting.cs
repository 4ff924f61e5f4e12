/*
 * Tuning values for the hot-dog food drop: lift distance and tween seconds.
 */
namespace Stem
{
    public class HotDogSetting
    {
        public const float DEFAULT_Y = 500;
        public const float MAGIN_Y = 15;
        public const float SET_INTERVAL = 0.5f;
    }
}
