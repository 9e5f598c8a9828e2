// Stand-in for the AdMob Unity plugin, which cannot be had here: no ad network. It keeps whether an
// interstitial is loaded and logs what it would show.
using UnityEngine;

namespace admob
{
    public class Admob
    {
        private static Admob instance;
        private bool interstitialLoaded;

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void initAdmob(string bannerID, string fullID)
        {
        }

        public void loadInterstitial()
        {
            // Loaded at once in this stub, with no ad requested.
            interstitialLoaded = true;
        }

        public bool isInterstitialReady()
        {
            return interstitialLoaded;
        }

        public void showInterstitial()
        {
            interstitialLoaded = false;
            Debug.Log("Admob: interstitial shown");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log("Admob: banner " + instanceName + " " + size.width + "x" + size.height + " shown at position " + position);
        }
    }

    public class AdSize
    {
        public int width;
        public int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
