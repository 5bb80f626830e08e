/*
 * Reasons a Chartboost ad click can fail, as fixed integer values.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3,
	}
}
