// Stand-in for the EtceteraAndroid plug-in (native Android dialogs): alerts, toasts, the progress
// dialog and the share sheet print what they show; the button that the user presses on an alert
// comes back through EtceteraAndroidManager.alertButtonClickedEvent, as the plug-in raises it.
using System;

public static class EtceteraAndroid {
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
		EtceteraAndroidManager.alertShown = true;
		Console.WriteLine("[alert] " + title + " | " + message + " | " + positiveButton + " | " + negativeButton);
	}

	public static void showToast(string text, bool useShortDuration) { Console.WriteLine("[toast] " + text); }
	public static void showProgressDialog(string title, string message) { Console.WriteLine("[dialog] " + title + ": " + message); }
	public static void hideProgressDialog() { Console.WriteLine("[dialog] hidden"); }

	public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string fileUri) {
		Console.WriteLine("[share] " + subject + " | " + text + " | " + fileUri);
	}
}

public class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	internal static bool alertShown;

	/// <summary>The user presses a button of the alert on screen; false when none is shown.</summary>
	public static bool PressAlertButton(string button) {
		if (!alertShown) {
			return false;
		}
		alertShown = false;
		alertButtonClickedEvent?.Invoke(button);
		return true;
	}
}
