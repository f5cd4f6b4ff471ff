/// <summary>
/// Two-valued flag in which Yes is stored as 0 and No as 1.
/// </summary>
public enum AN_Bool {
	Yes = 0,
	No = 1
}
