/*
 * Runs once before the first scene loads and, unless an object named _SDK already exists, creates
 * the SDK object through TelbetorSDK.Initialize and keeps it alive across scene loads.
 */
using UnityEngine;

namespace Telbetor.MayoSDK
{
    public class SDKSetup : MonoBehaviour
    {
        private static string MainObjectName
        {
            get
            {
                return "_SDK";
            }
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void SetupSDK()
        {
            if (GameObject.Find(MainObjectName) == null)
            {
                TelbetorSDK.Initialize();
                TelbetorSDK.Instance.gameObject.name = MainObjectName;
                DontDestroyOnLoad(TelbetorSDK.Instance.gameObject);
            }
        }
    }
}
