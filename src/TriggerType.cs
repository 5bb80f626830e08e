/// <summary>
/// Front or back trigger kind, numbered zero and one.
/// </summary>
public enum TriggerType {
	Front = 0,
	Back = 1,
}
