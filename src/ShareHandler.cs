/*
 * Opens Android's native share sheet with a fixed subject and promotional message; Awake stores
 * the most recently awakened instance in a static field.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class ShareHandler : MonoBehaviour
{
	public static ShareHandler Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Share()
	{
		string subject = "'Military Cargo Transport' game";
		string message = "I'm playing Military Cargo Transport. #militarycargotransport Android: http://app.example/android iPhone/iPad: http://app.example/ios";

		EtceteraAndroid.shareWithNativeShareIntent(message, subject, subject, null);
	}
}
