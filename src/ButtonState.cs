/// <summary>
/// Also the index into a button's sprite arrays.
/// </summary>
public enum ButtonState {
	Normal = 0,
	Pressed = 1
}
