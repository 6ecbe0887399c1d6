using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    private string appId = "ca-app-pub-0000000000000000~0000000000"; //광고 엡 id
    public SaveLoad saveLoad;
    // Static with the flag below, so an Ads made after the banner was set shows and hides it too.
    private static BannerView bannerView;

    //배너
    private static bool isAdsBannerSet = false;
    // Start is called before the first frame update
    void Start()
    {
        // This request is built but never used. The banner builds its own request inside
        // RequestBanner.
        AdRequest request = new AdRequest.Builder()
                .AddExtra("max_ad_content_rating","G")
                .Build();
        
        //배너 설치
        if (!isAdsBannerSet)
        {
            RequestBanner();
        }        
    }

    //배너 가리기
    public void BannerHide()
    {
        bannerView.Hide();
    }

    //배너 보이기
    public void BannerShow()
    {
        bannerView.Show();
    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000"; //광고 id(배너)

        //배너를 만들고 화면 하단에 위치
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);

        isAdsBannerSet = true;
    }
   
    //보상형 광고 보이기
    public void ShowRewardedAd()
    {
        // Nothing happens when there is no network or the video is not ready, and the player gets
        // no message.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    int getDia = 0;
    int RandomDia()
    {
        // The int overload of Random.Range excludes the upper bound, so the reward is between 1
        // and 5 diamonds.
        return Random.Range(1, 6);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched video gives a reward. Skipped and failed views give nothing.
            case ShowResult.Finished:
                getDia = RandomDia();
                
                GameManager.gameManager.GetDia(getDia);

                saveLoad.OpenErrorPopup("다이아 "+getDia+"개 Get!");
                
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
