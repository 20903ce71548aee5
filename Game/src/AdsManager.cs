using UnityEngine;
using SATestAds;

/// <summary>
/// Hands the game's ad calls on to the SATestAds test ads and the ad-service stand-ins. One object named
/// "ads" lives across scenes and takes the "showintersitial", "showbanner" and "hidebanner" messages.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager sharedObject;

    /// <summary>
    /// Creates the instance lazily on first use and keeps it when scenes change.
    /// </summary>
    public static AdsManager SharedObject()
    {
        if (sharedObject == null)
        {
            GameObject gameObject = new GameObject("ads");
            gameObject.AddComponent<AdsManager>();
            DontDestroyOnLoad(gameObject);
            sharedObject = gameObject.GetComponent<AdsManager>();
        }

        return sharedObject;
    }

    /// <summary>
    /// TestAds raises its callbacks without a null check, so they are assigned before any request.
    /// </summary>
    private void Awake()
    {
        TestAds testAds = TestAds.SharedObject();
        testAds.onTestAdFetched = adName => Debug.Log("Test ad fetched: " + adName);
        testAds.onTestAdShown = adName => Debug.Log("Test ad shown: " + adName);
        testAds.onTestAdHide = adName => Debug.Log("Test ad hidden: " + adName);
    }

    public void ShowBanner()
    {
        TestAds.SharedObject().ShowBanner();
    }

    public void HideBanner()
    {
        TestAds.SharedObject().HideBanner();
    }

    public void ShowAdmobInterstitial()
    {
        TestAds.SharedObject().ShowAdmobTestAd();
    }

    public void ShowUnityADS()
    {
        UnityEngine.Advertisements.Advertisement.Show();
    }

    // The messages: each makes the matching call after that many seconds of game time.

    public void showintersitial(float delay)
    {
        Invoke("ShowAdmobInterstitial", delay);
    }

    public void showbanner(float delay)
    {
        Invoke("ShowBanner", delay);
    }

    public void hidebanner(float delay)
    {
        Invoke("HideBanner", delay);
    }
}
