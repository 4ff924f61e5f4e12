/*
 * Seconds SetScene waits after a new scene loads, before unloading assets and fading out.
 */
namespace Stem
{
    public class CoreStatus
    {
        public const float SCENE_INTERVAL = 0.5f;
    }
}
