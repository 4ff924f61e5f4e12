using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using Firebase;

namespace Spoke
{
    /// <summary>
    /// Starts Firebase. On Core's GameObject in the "core" scene; no serialized fields.
    /// </summary>
    public class FirebaseManager : MonoBehaviour
    {
        /// <summary>
        /// True once Firebase reports its dependencies available.
        /// </summary>
        static public bool isReady { get; private set; }

        /// <summary>
        /// The task is polled once a frame, so the result is taken on the main thread.
        /// </summary>
        IEnumerator Start()
        {
            if (isReady) yield break;

            Task<DependencyStatus> task = FirebaseApp.CheckAndFixDependenciesAsync();
            while (!task.IsCompleted)
            {
                yield return null;
            }

            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogErrorFormat("Firebase : {0}", task.Exception);
                yield break;
            }

            if (task.Result == DependencyStatus.Available)
            {
                isReady = true;
            }
            else
            {
                Debug.LogErrorFormat("Firebase : {0}", task.Result);
            }
        }
    }
}
