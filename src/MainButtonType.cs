/// <summary>
/// Role of a main-menu button; only Help also receives the help board.
/// </summary>
public enum MainButtonType {
	Start,
	Help
}
