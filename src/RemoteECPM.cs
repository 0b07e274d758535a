/*
 * Downloads per-country eCPM values and turns them into a revenue entry for each ad impression. On
 * Start, if more than a day has passed since the last successful download, it requests the country
 * code. When that succeeds, it requests the interstitial and rewarded files for that country in
 * parallel, and each handler stores its value, timestamp and HTTP code in DeviceData. When an
 * interstitial or rewarded video starts, the stored eCPM is divided by 1000, multiplied by a
 * remote modifier and logged with the country and HTTP codes.
 */
using System;
using System.Collections;
using System.Text;
using JalvoVio;
using RV;
using SimpleJSON;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RemoteECPM : MonoBehaviour
{
	private enum AdType
	{
		Interstitial,
		RewardedVideo
	}

	private const float REREQUEST_AFTER_SEC = 60f;

	private const int REREQUEST_TRIES = 3;

	/// <summary>
	/// Seconds in 24 hours, compared with the seconds elapsed since the last download.
	/// </summary>
	private const float ONE_DAY = 86400f;

	[SerializeField]
	private string gameFolder;

	[SerializeField]
	private string countrySecretPass;

	[SerializeField]
	private string ecpmSecretPass;

	private UTF8Encoding encoder;

	private HttpRequest staticRequest;

	private HttpRequest videoRequest;

	private HttpRequest countryRequest;

	/// <summary>
	/// Counts country retries: the check allows three, so each instance sends at most four country
	/// requests.
	/// </summary>
	private int rerequestCounter;

	private void Awake()
	{
		encoder = new UTF8Encoding();
		// Three separate HttpRequest components let both eCPM requests run at once, each with its
		// own finished handler.
		countryRequest = base.gameObject.AddComponent<HttpRequest>();
		staticRequest = base.gameObject.AddComponent<HttpRequest>();
		videoRequest = base.gameObject.AddComponent<HttpRequest>();
		countryRequest.OnRequestFinished += OnCountryRequestFinished;
		staticRequest.OnRequestFinished += OnEcpmStaticRequestFinished;
		videoRequest.OnRequestFinished += OnEcpmRewardedRequestFinished;
	}

	private void Start()
	{
		SubscribeReporters();
		TimeSpan sinceLastDownload = DateTime.UtcNow - DeviceData.EcpmDownloadedDate;
		if (sinceLastDownload.TotalSeconds > ONE_DAY)
		{
			Debug.Log("ECPM: Start to download ECPM ; seconds from last downloading :  " + sinceLastDownload.TotalSeconds);
			countryRequest.SendRequest(RV.RV.CountryURL);
		}
	}

	private void SubscribeReporters()
	{
		AdAdapter.Instance.OnIntersistialStarted += delegate
		{
			float ecpmStatic = DeviceData.EcpmStatic;
			// eCPM is revenue per thousand impressions, so e.g. 2.5 becomes 0.0025 per impression
			// before the modifier is applied.
			float revenuePerImpression = ecpmStatic / 1000f;
			float globalModifier = RV.RV.EcpmStaticGlobalModifier;
			float revenue = revenuePerImpression * globalModifier;
			SelbeDor.Transaction.Ecpm.Interstitial.LogTransaction(revenue, DeviceData.EcpmCountryCode, DeviceData.HerokuHttpCode, DeviceData.S3StaticHttpCode);
		};
		AdAdapter.Instance.OnRewardedVideoStarted += delegate
		{
			float ecpmRewarded = DeviceData.EcpmRewarded;
			float revenuePerImpression = ecpmRewarded / 1000f;
			float globalModifier = RV.RV.EcpmRewardedGlobalModifier;
			float revenue = revenuePerImpression * globalModifier;
			SelbeDor.Transaction.Ecpm.RewardedVideo.LogTransaction(revenue, DeviceData.EcpmCountryCode, DeviceData.HerokuHttpCode, DeviceData.S3VideoHttpCode);
		};
	}

	private void OnCountryRequestFinished()
	{
		if (countryRequest.p_error == HttpRequest.RequestError.NONE)
		{
			string countryCode = ExtractAndDecodeField(countryRequest.p_fileData, countrySecretPass, "country");
			DeviceData.EcpmCountryCode = countryCode;
			// The ad files are requested only after a country code is known, because the code
			// names the file in the URL.
			staticRequest.SendRequest(GetLink(AdType.Interstitial, countryCode));
			videoRequest.SendRequest(GetLink(AdType.RewardedVideo, countryCode));
			DeviceData.HerokuHttpCode = countryRequest.p_httpResponseCode;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot download json with Country info: withError:: " + countryRequest.p_errorMessage);
			if (rerequestCounter++ < REREQUEST_TRIES)
			{
				StartCoroutine(WaitAndRerequestCountry());
			}
		}
	}

	private IEnumerator WaitAndRerequestCountry()
	{
		yield return CommonMethods.WaitForUnscaledSeconds(REREQUEST_AFTER_SEC);
		countryRequest.SendRequest(RV.RV.CountryURL);
	}

	private void OnEcpmStaticRequestFinished()
	{
		if (staticRequest.p_error == HttpRequest.RequestError.NONE)
		{
			// A success from either eCPM file resets the download date, so if the other fails it
			// is not retried until a day later.
			DeviceData.EcpmDownloadedDate = DateTime.UtcNow;
			DeviceData.EcpmStatic = ExtractEcpm(staticRequest.p_fileData, RV.RV.EcpmStaticGlobalModifier);
			DeviceData.S3StaticHttpCode = staticRequest.p_httpResponseCode;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot download json with Static ECPM info: withError:: " + staticRequest.p_errorMessage);
		}
	}

	private void OnEcpmRewardedRequestFinished()
	{
		if (videoRequest.p_error == HttpRequest.RequestError.NONE)
		{
			DeviceData.EcpmDownloadedDate = DateTime.UtcNow;
			DeviceData.EcpmRewarded = ExtractEcpm(videoRequest.p_fileData, RV.RV.EcpmRewardedGlobalModifier);
			DeviceData.S3VideoHttpCode = videoRequest.p_httpResponseCode;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot download json with Rewarded ECPM info: withError:: " + videoRequest.p_errorMessage);
		}
	}

	private float ExtractEcpm(byte[] httpBytes, float modifierVal)
	{
		float result;
		string ecpmText = ExtractAndDecodeField(httpBytes, ecpmSecretPass, "ecpm");
		// Parsed with the invariant culture so '.' is the decimal separator on every device; a
		// failed parse returns 0, which makes the logged revenue 0.
		if (float.TryParse(ecpmText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
		{
			Debug.Log("ECPM: Ecpm decoded : " + result + " : will multiply by " + modifierVal);
			return result;
		}
		Debug.LogWarning("ECPM: Cannot decode json with ecpm " + Encoding.UTF8.GetString(httpBytes) + "result " + result);
		return 0f;
	}

	private string ExtractAndDecodeField(byte[] httpBytes, string secretPass, string fieldKey)
	{
		try
		{
			string jsonString = Encoding.UTF8.GetString(httpBytes);
			JSONNode rootNode = JSONNode.Parse(jsonString);
			string pepper = rootNode["pepper"].Value;
			string salt = rootNode["salt"].Value;
			string encodedValue = rootNode[fieldKey].Value;
			// Decoded with a Vigenere key made of the response's salt followed by the secret pass,
			// and every occurrence of the pepper string is then removed.
			string decryptedBase64Value = VigenereCipher.Decode(FromBase64(encodedValue), salt + secretPass);
			return decryptedBase64Value.Replace(pepper, string.Empty);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("ECPM: Cannot decode json with ecpm " + ex.Message);
			return string.Empty;
		}
	}

	private string GetLink(AdType adType, string countryCode)
	{
		// Builds base/gameFolder/android-or-ios/AdType/country.json, e.g.
		// .../android/RewardedVideo/US.json.
		string link = RV.RV.BaseEcpmURL.CombineUrl(gameFolder);
		link = link.CombineUrl(PlatformRecognition.IsAndroidDevice ? "android" : "ios");
		link = link.CombineUrl(adType.ToString());
		return link.CombineUrl(countryCode + ".json");
	}

	private string FromBase64(string encodedUTF8Uri)
	{
		byte[] bytes = encoder.GetBytes(encodedUTF8Uri.Replace('_', '/').Replace('-', '+'));
		return encoder.GetString(bytes);
	}
}
