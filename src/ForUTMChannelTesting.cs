/*
 * On Awake it subscribes to Firebase dynamic link events, and each received link's original URL is
 * logged with the sender's string form.
 */
using UnityEngine;


public class ForUTMChannelTesting : MonoBehaviour
{
	private void Awake()
	{
		Firebase.DynamicLinks.DynamicLinks.DynamicLinkReceived += OnDynamicLink;
	}

	private void OnDestroy()
	{
		Firebase.DynamicLinks.DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
	}

	void OnDynamicLink(object sender, Firebase.DynamicLinks.ReceivedDynamicLinkEventArgs args)
	{
		Debug.LogWarning("XXXXXXXXXXXXXX");
		Debug.LogFormat("Received dynamic link {0} ;;; {1}", args.ReceivedDynamicLink.Url.OriginalString, sender.ToString());
	}
}
