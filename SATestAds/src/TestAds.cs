/*
 * Simulates ad delivery. A Show call starts a timer for one interstitial type. Once the delay
 * passes, Update fires the fetched and shown callbacks and spawns a full-screen test ad component.
 * Each of the six types keeps its own pending flag and request time, so several can wait or appear
 * at once. Banner calls are forwarded to the BannerTestAd singleton. The instance itself is a
 * lazily created singleton that survives scene loads.
 */
using UnityEngine;
using System;

namespace SATestAds
{
	public class TestAds : MonoBehaviour
	{

		/// <summary>
		/// Seconds between a Show call and the ad appearing. It is measured with DateTime.Now, so
		/// it still elapses while an open ad holds Time.timeScale at 0.
		/// </summary>
		public float adDelay = 1f;
		/// <summary>
		/// BannerTestAd reads this in every GUI pass, so changing it moves a visible banner at
		/// once.
		/// </summary>
		public bool showBannerAtTop = false;

        public delegate void TestAdAction(string adName);
        
		/// <summary>
		/// onTestAdFetched and onTestAdShown are invoked directly from Update, so each needs a
		/// subscriber before any pending ad's delay elapses.
		/// </summary>
		public TestAdAction onTestAdFetched;
		public TestAdAction onTestAdShown;
		public TestAdAction onTestAdHide;


		//--------------------------------------
		// fields
		//--------------------------------------

		private static TestAds testInstance;

		//........... Heyzap

		private bool showHZTestAd = false;
		/// <summary>
		/// Each request time matters only while its matching show flag is true; Update measures the
		/// delay from it.
		/// </summary>
		private DateTime HZTestAdRequestTime;

		//........... Leadbolt

		private bool showLBTestAd = false;
		private DateTime LBTestAdRequestTime;

		//........... Chartboost

		private bool showCBTestAd = false;
		private DateTime CBTestAdRequestTime;

		//........... AdBuddiz

		private bool showABTestAd = false;
		private DateTime ABTestAdRequestTime;

		//........... AdMob

		private bool showAMTestAd = false;
		private DateTime AMTestAdRequestTime;

		//........... StartApp

		private bool showSATestAd = false;
		private DateTime SATestAdRequestTime;

		/// <summary>
		/// Creates the GameObject on the first call and marks it DontDestroyOnLoad. Only an
		/// instance made here is returned, so a TestAds added to a scene by hand is not the shared
		/// one.
		/// </summary>
		public static TestAds SharedObject()
		{
			if (testInstance == null){
				GameObject gm = new GameObject("TestAds");
				gm.AddComponent<TestAds>();

				DontDestroyOnLoad(gm);

				testInstance = gm.GetComponent<TestAds>();
			}

			return testInstance;
		}

		//--------------------------------------
		// StartApp
		//--------------------------------------

		public void ShowStartAppTestAd()
		{
			// Calling again before the delay elapses restarts the wait from now.
			SATestAdRequestTime = DateTime.Now;
			showSATestAd = true;
		}

		public void HideStartAppTestAd()
		{
			// Clearing the flag cancels a pending ad. It does not remove one already on screen;
			// that closes only through its own close button.
			SATestAdRequestTime = DateTime.Now;
			showSATestAd = false;
		}

		private void CreateSAGameObject()
		{
			// Fires before the GameObject exists. Adding the component runs its Awake, which
			// pauses time; its Start then loads the textures.
			onTestAdShown("StartApp Interstitial");
			var gm = new GameObject("sa");
			gm.AddComponent<StartAppTestAd>();
		}


		//--------------------------------------
		// AdMob
		//--------------------------------------

		public void ShowAdmobTestAd()
		{
			AMTestAdRequestTime = DateTime.Now;
			showAMTestAd = true;
		}

		public void HideAdmobTestAd()
		{
			AMTestAdRequestTime = DateTime.Now;
			showAMTestAd = false;
		}

		private void CreateAMGameObject()
		{
			onTestAdShown("Admob Interstitial");
			var gm = new GameObject("am");
			gm.AddComponent<AdmodTestAd>();
		}


		//--------------------------------------
		// AdBuddiz
		//--------------------------------------

		public void ShowAdBuddizTestAd()
		{
			ABTestAdRequestTime = DateTime.Now;
			showABTestAd = true;
		}

		public void HideAdBuddizTestAd()
		{
			ABTestAdRequestTime = DateTime.Now;
			showABTestAd = false;
		}

		private void CreateABGameObject()
		{
			onTestAdShown("AdBuddiz Interstitial");
			var gm = new GameObject("ab");
			gm.AddComponent<AdBuddizTestAd>();
		}


		//--------------------------------------
		// Chartboost
		//--------------------------------------

		public void ShowChartboostTestAd()
		{
			CBTestAdRequestTime = DateTime.Now;
			showCBTestAd = true;
		}

		public void HideChartboostTestAd()
		{
			CBTestAdRequestTime = DateTime.Now;
			showCBTestAd = false;
		}

		private void CreateCBGameObject()
		{
			onTestAdShown("Chartboost Interstitial");
			var gm = new GameObject("cb");
			gm.AddComponent<ChartboostTestAd>();
		}


		//--------------------------------------
		// Leadbolt
		//--------------------------------------

		public void ShowLeadboltTestAd()
		{
			LBTestAdRequestTime = DateTime.Now;
			showLBTestAd = true;
		}

		public void HideLeadboltTestAd()
		{
			LBTestAdRequestTime = DateTime.Now;
			showLBTestAd = false;
		}

		private void CreateLBGameObject()
		{
			onTestAdShown("Leadbolt Interstitial");
			var gm = new GameObject("lb");
			gm.AddComponent<LeadboltTestAd>();
		}
		

		//--------------------------------------
		// heyzap
		//--------------------------------------

		public void ShowHeyzapTestAd()
		{
			HZTestAdRequestTime = DateTime.Now;
			showHZTestAd = true;
		}

		public void HideHeyzapTestAd()
		{
			HZTestAdRequestTime = DateTime.Now;
			showHZTestAd = false;
		}

		private void CreateHZGameObject()
		{
			onTestAdShown("Heyzap Interstitial");
			var gm = new GameObject("hz");
			gm.AddComponent<HeyzapTestAd>();
		}

		//--------------------------------------
		// Update
		//--------------------------------------

		                   
		private void Update()
		{

			// Each block fires at most once per Show call, because the flag is cleared before the
			// callbacks. With adDelay 1, the ad spawns on the first frame more than one second
			// after Show.
			if (showSATestAd) {

				DateTime currentTime = DateTime.Now;
				TimeSpan dif = currentTime.Subtract (SATestAdRequestTime);
				if (dif.TotalSeconds > adDelay) {
					showSATestAd = false;

					// Fetched always precedes shown for the same ad name.
					onTestAdFetched ("StartApp Interstitial");
					CreateSAGameObject ();
				}

			}


			// When several ads are due in the same frame, they spawn in this block order, each as
			// its own overlay.
			if (showAMTestAd) {
				
				DateTime currentTime = DateTime.Now;
				TimeSpan dif = currentTime.Subtract (AMTestAdRequestTime);
				if (dif.TotalSeconds > adDelay) {
					showAMTestAd = false;

					onTestAdFetched ("Admob Interstitial");
					CreateAMGameObject ();
				}
			}


			//............................

			if (showABTestAd) {

				DateTime currentTime = DateTime.Now;
				TimeSpan dif = currentTime.Subtract (ABTestAdRequestTime);
				if (dif.TotalSeconds > adDelay) {
					showABTestAd = false;

					onTestAdFetched ("AdBuddiz Interstitial");
					CreateABGameObject ();
				}
			}

			//............................

			if (showCBTestAd) {

				DateTime currentTime = DateTime.Now;
				TimeSpan dif = currentTime.Subtract (CBTestAdRequestTime);
				if (dif.TotalSeconds > adDelay) {
					showCBTestAd = false;

					onTestAdFetched ("Chartboost Interstitial");
					CreateCBGameObject ();
				}
			}
			
			//............................

			if (showHZTestAd) {

				DateTime currentTime = DateTime.Now;
				TimeSpan dif = currentTime.Subtract (HZTestAdRequestTime);

				if (dif.TotalSeconds > adDelay) {
					showHZTestAd = false;

					onTestAdFetched ("Heyzap Interstitial");
					CreateHZGameObject ();
				}
			}

			//............................

			if (showLBTestAd) {

				DateTime currentTime = DateTime.Now;
				TimeSpan dif = currentTime.Subtract (LBTestAdRequestTime);
				if (dif.TotalSeconds > adDelay) {
					showLBTestAd = false;

					onTestAdFetched ("Leadbolt Interstitial");
					CreateLBGameObject ();
				}
			}
				                   
		}


		//--------------------------------------
		// banner
		//--------------------------------------

		public void ShowBanner()
		{
			// Creates the banner singleton on first use; the banner then stays visible until
			// HideBanner.
			BannerTestAd.SharedBanner().Show();
		}

        public void HideBanner()
        {
			BannerTestAd.SharedBanner().Hide();
        }
	}
}
