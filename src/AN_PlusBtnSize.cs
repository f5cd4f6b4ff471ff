/// <summary>
/// Plus button sizes, numbered 0 through 3, ending with SIZE_STANDARD.
/// </summary>
public enum AN_PlusBtnSize {
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}
