using UnityEngine;

namespace Spoke.Native.Standalone
{
    /// <summary>
    /// Desktop player helpers. Inside Spoke.Native.* a bare Application is this class, so Unity's
    /// is named in full.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Whether the network can be used: any connection at all.
        /// </summary>
        static public bool UseNetworking
        {
            get { return UnityEngine.Application.internetReachability != NetworkReachability.NotReachable; }
        }
    }
}
