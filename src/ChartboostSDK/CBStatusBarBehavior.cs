/*
 * How Chartboost ad layout treats the device status bar area.
 */
namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2,
	}
}
