// Stand-ins for Unity Ads and Google Mobile Ads (ad services, not rebuilt): a rewarded video plays
// to the end at once; a banner keeps whether it is shown.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            // Always true here; Unity Ads reports whether the placement is ready to show.
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            // The callback runs at once with Finished; Unity Ads calls it only after the ad
            // closes, with the actual result.
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        internal static BannerView last;
        internal bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            last = this;
        }

        public void LoadAd(AdRequest request) { shown = true; }
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
    }
}
