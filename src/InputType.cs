/// <summary>
/// Player input source, either keyboard or mobile, numbered from zero.
/// </summary>
public enum InputType {
	Keyboard = 0,
	Mobile = 1,
}
