/// <summary>
/// Bloom blend modes: Screen is 0 and Add is 1.
/// </summary>
public enum BloomScreenBlendMode {
	Screen = 0,
	Add = 1
}
