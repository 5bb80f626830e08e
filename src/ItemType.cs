/// <summary>
/// Three item kinds, ring, mirror and spoiler, numbered from zero.
/// </summary>
public enum ItemType {
	Ring = 0,
	Mirror = 1,
	Spoiler = 2,
}
