/*
 * Checks the daily eCPM download. A request to /country comes first, then one file per ad type
 * named by that country. Each answer is a JSON object with salt, pepper and a field built by
 * Encoded. Results land in DeviceData together with each request's HTTP status, and the rewarded
 * value is logged with the analytics transaction when a video starts. A failed country request is
 * repeated a minute later, up to four requests in all; an undecodable value counts as zero and a
 * missing file leaves its value unset.
 */
using System.Globalization;
using EngineStandIn;
using Xunit;

/// <summary>J23: remote eCPM, its country and eCPM files served on loopback, encoded with the game's cipher.</summary>
public class RemoteEcpmTests : ServiceTestGame
{
    private const string Interstitial = "/ecpm/idle/android/Interstitial/";
    private const string Rewarded = "/ecpm/idle/android/RewardedVideo/";

    // A field as the server sends it: the value behind the pepper, encoded with the salt and the
    // scene's password, in the URL-safe alphabet that RemoteECPM turns back.
    private static string Encoded(string field, string value, string password)
    {
        string text = VigenereCipher.Encode("p3pp" + value, "s4lt" + password).Replace('/', '_').Replace('+', '-');
        return "{\"salt\":\"s4lt\",\"pepper\":\"p3pp\",\"" + field + "\":\"" + text + "\"}";
    }

    [Fact]
    public void EcpmIsDownloadedForTheCountryAndLoggedWhenAVideoStarts()
    {
        // Country and eCPM answers are encoded with different passwords, so each is decoded with
        // its own.
        using var server = new LoopbackServer(r =>
            r.Target == "/country" ? (200, Encoded("country", "PL", "country-pass"))
            : r.Target == Interstitial + "PL.json" ? (200, Encoded("ecpm", "2.5", "ecpm-pass"))
            : r.Target == Rewarded + "PL.json" ? (200, Encoded("ecpm", "12", "ecpm-pass"))
            : (404, ""));
        Configure(server);
        // on a device whose decimal separator is a comma
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is switched only while the downloads run; the asserts after restoring it
        // read floats that are already stored.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            StartLogged();
            Assert.True(RunUntil(() => DeviceData.EcpmStatic > 0 && DeviceData.EcpmRewarded > 0));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal("PL", DeviceData.EcpmCountryCode);
        Assert.Equal(2.5f, DeviceData.EcpmStatic);
        Assert.Equal(12f, DeviceData.EcpmRewarded);
        // Each request stores its own status: one code for the country and one for each ad-type
        // file.
        Assert.Equal(200, DeviceData.HerokuHttpCode);
        Assert.Equal(200, DeviceData.S3StaticHttpCode);
        Assert.Equal(200, DeviceData.S3VideoHttpCode);

        string output = Run("tap PopUps/Welcome OnBeginButtonClick", "tap PopUps TryDisplayWorldResetConfirmationPopUp true",
            "tap PopUps/WorldResetConfirmation OnYesUpButtonClicked");
        // Worked: the rewarded eCPM 12 is logged as 12 / 1000 = 0.012, together with the country
        // and two of the status codes.
        Assert.Contains("ca1_categoryName=Transaction ca2_actionName=Ecpm ca3_labelName=RewardedVideo ca4_ecpm=0.012 ca5_countryCode=PL ca6_s3=200 ca7_heroku=200", output);
        Assert.Contains("[analytics] facebook purchase 0.012 USD", output);

        // once a day: the next start asks nothing
        Run("quit");
        StartLogged();
        Run("wait 0.3");
        // After a fresh start and 0.3 s, the country count is still 1.
        Assert.Equal(1, server.Count("/country"));
    }

    [Fact]
    public void AFailedCountryRequestIsRetriedThreeTimesAMinuteApart()
    {
        // Every request fails with 500.
        using var server = new LoopbackServer(_ => (500, ""));
        Configure(server);
        StartLogged();
        // Worked: request 1 comes at start, and requests 2, 3 and 4 each follow a 61 s stall;
        // within 0.3 s of each one, no extra request appears.
        for (int requests = 1; requests <= 4; requests++)
        {
            Assert.True(RunUntil(() => server.Count("/country") == requests));
            Run("wait 0.3");
            Assert.Equal(requests, server.Count("/country"));
            Engine.Stall(61);
        }
        // After the fourth failure and one more stall, no fifth request comes, no eCPM file is
        // asked for, and the country stays empty.
        Run("wait 0.5");
        Assert.Equal(4, server.Count("/country"));
        Assert.Equal(0, server.Count("/ecpm"));
        Assert.Equal(string.Empty, DeviceData.EcpmCountryCode);
    }

    [Fact]
    public void AnUndecodableEcpmCountsAsZeroAndAMissingFileChangesNothing()
    {
        using var server = new LoopbackServer(r =>
            r.Target == "/country" ? (200, Encoded("country", "DE", "country-pass"))
            : r.Target == Interstitial + "DE.json" ? (200, "{\"salt\":\"s4lt\",\"pepper\":\"p3pp\",\"ecpm\":\"%not base64%\"}")
            : (404, ""));
        Configure(server);
        bool answered = false;
        // Logged collects the lines written while RunUntil runs, so the log covers the whole span
        // from start to the final wait.
        string log = StartLogged() + Logged(() => answered = RunUntil(() => server.Count("/ecpm") == 2 && DeviceData.S3StaticHttpCode == 200))
            + RunLogged("wait 0.3");
        Assert.True(answered);
        Assert.Equal("DE", DeviceData.EcpmCountryCode);
        // The undecodable value is stored as 0.
        Assert.Equal(0f, DeviceData.EcpmStatic);
        Assert.Contains("ECPM: Cannot decode json with ecpm", log);
        Assert.Contains("ECPM: Cannot download json with Rewarded ECPM info", log);
        // The missing rewarded file leaves its status at 0, and it was asked for only once.
        Assert.Equal(0, DeviceData.S3VideoHttpCode);
        Assert.Equal(1, server.Count(Rewarded));
    }
}
