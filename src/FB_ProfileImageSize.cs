/// <summary>
/// Profile image sizes numbered 0 to 3, from large to square.
/// </summary>
public enum FB_ProfileImageSize {
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}
