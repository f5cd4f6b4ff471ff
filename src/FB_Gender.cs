/// <summary>
/// Values start at 1, so default(FB_Gender) matches neither member.
/// </summary>
public enum FB_Gender {
	Male = 1,
	Female = 2
}
