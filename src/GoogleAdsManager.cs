/*
 * Creates a 260 by 50 banner in the top-left corner when the object wakes, loads an ad into it,
 * and keeps it hidden until ShowBannerAD(true).
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsManager : MonoBehaviour
{
    BannerView AdmobBannerView;
    string strBannerID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

    private void Awake()
    {
        RequestBannerAD();
    }

    public void RequestBannerAD()
    {
        AdmobBannerView = new BannerView(strBannerID, new AdSize(260, 50), AdPosition.TopLeft);

        AdRequest request = new AdRequest.Builder().Build();

        AdmobBannerView.LoadAd(request);

        ShowBannerAD(false);
    }

    /// <summary>
    /// Needs RequestBannerAD to have run first; before that, AdmobBannerView is null.
    /// </summary>
    public void ShowBannerAD(bool bShowFlag)
    {
        if (bShowFlag)
        {
            AdmobBannerView.Show();
        }
        else
        {
            AdmobBannerView.Hide();
        }
    }
}
