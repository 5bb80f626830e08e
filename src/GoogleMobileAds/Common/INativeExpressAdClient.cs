/*
 * Native express ad view contract, parallel to the banner one. A view is created for an ad unit at
 * an anchor or at an x,y position. It is then loaded with a request, shown or hidden, and
 * destroyed, with events for load, failure, open, close and leaving the app.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
	internal interface INativeExpressAdClient {
		event EventHandler<EventArgs> OnAdLoaded;
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event EventHandler<EventArgs> OnAdOpening;
		event EventHandler<EventArgs> OnAdClosed;
		event EventHandler<EventArgs> OnAdLeavingApplication;

		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);
		void LoadAd(AdRequest request);
		void ShowNativeExpressAdView();
		void HideNativeExpressAdView();
		void DestroyNativeExpressAdView();
	}
}
