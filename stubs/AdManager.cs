// Stand-in for the TalveRiaCore ad service (not the real package): no ad is ever shown.
using System;

namespace TalveRiaCore
{
    public enum InterstitialEvent { NoAdShown }

    public class AdManager
    {
        public static readonly AdManager SharedManager = new AdManager();

        public void ShowInterstitial(Action<InterstitialEvent> callback)
        {
            callback?.Invoke(InterstitialEvent.NoAdShown);
        }
    }
}
