/// <summary>
/// App request states: Pending is 0 and Deleted is 1.
/// </summary>
public enum FB_AppRequestState {
	Pending = 0,
	Deleted = 1
}
