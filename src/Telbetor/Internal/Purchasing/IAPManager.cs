 /*
  * Declares a purchasing class whose only member is a get-only NoAdsKey string.
  */
 using Telbetor.Mayo.Dto;
using UnityEngine;

namespace Telbetor.Internal.Purchasing
{
    public class IAPManager
    {
        
        public string NoAdsKey { get; }
    }
}
