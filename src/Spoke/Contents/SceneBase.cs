using UnityEngine;

namespace Spoke.Contents
{
    /// <summary>
    /// Base of a contents scene.
    /// </summary>
    public class SceneBase : MonoBehaviour
    {
        /// <summary>
        /// Whether the scene is ready for input; its pages switch it on once they have started.
        /// </summary>
        public virtual bool Enabled { get; set; }
    }
}
