using UnityEngine;

namespace Telbetor.MayoSDK.Purchasing
{
    /// <summary>
    /// The SDK's purchasing; the game buys nothing through it, so nothing is ever paid.
    /// </summary>
    public class PurchasingManager : MonoBehaviour
    {
    }
}
