/// <summary>
/// Push notification providers: Google 0, OneSignal 1, Parse 2.
/// </summary>
public enum AN_PushNotificationService {
	Google = 0,
	OneSignal = 1,
	Parse = 2
}
