using UnityEngine;

namespace Telbetor.MayoSDK.CrossPromo
{
    /// <summary>
    /// The SDK's cross-promotion; the game promotes nothing through it.
    /// </summary>
    public class CrossPromoManager : MonoBehaviour
    {
    }
}
