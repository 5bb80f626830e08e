/// <summary>
/// Two-valued flag marking a flare as negative or positive.
/// </summary>
public enum FlareType {
	Negative = 0,
	Positive = 1,
}
