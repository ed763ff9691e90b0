// Stand-in for the admob plug-in: the ad service can't be had here, so one interstitial becomes
// ready when loaded, and showing it shows nothing but records "ad shown" for the host and raises
// onAdClosed, as a closed ad would.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
    }

    public class Admob
    {
        static Admob instance;
        bool interstitialReady;

        public AdmobEventHandler interstitialEventHandler;

        public static Admob Instance()
        {
            if (instance == null) instance = new Admob();
            return instance;
        }

        public void initAdmob(string bannerID, string fullID) { Debug.Log("admob init " + fullID); }
        public void setKeywords(string[] keywords) { Debug.Log("admob keywords " + string.Join(",", keywords)); }
        public void loadInterstitial() { interstitialReady = true; }
        public bool isInterstitialReady() { return interstitialReady; }

        public void showInterstitial()
        {
            interstitialReady = false;
            Engine.Happened.Add("ad shown");
            if (interstitialEventHandler != null) interstitialEventHandler(AdmobEvent.onAdClosed, string.Empty);
        }
    }
}
