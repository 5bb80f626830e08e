/*
 * Native ad kinds; a custom template is the only one, value zero.
 */
namespace GoogleMobileAds.Api {
	public enum NativeAdType {
		CustomTemplate = 0,
	}
}
