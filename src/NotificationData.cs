/*
 * Downloads the texts of a notification folder from NotificationAssetsURL and keeps them in the
 * device data, so the scheduled notifications have a title and message even when the next start
 * is offline. A folder that is still downloading is remembered and asked for again at the next
 * start.
 */
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using UnityEngine;

public class NotificationData : MonoBehaviour
{
    private const float TIMEOUT = 10f;
    private const string NOTIFICATIONS_FILE = "notifications.json";

    public struct Data
    {
        public string title;
        public string message;
    }

    private HttpRequest request;
    /// <summary>
    /// Folder of the request in flight, or null when idle; it stops a second request for that same
    /// folder.
    /// </summary>
    private string downloadingFolder;

    public void DownloadAssets(string folderName)
    {
        // A folder that is already stored or already in flight is skipped, so repeated calls for
        // one folder send a single request.
        if (folderName == DeviceData.NotifLastDownloadedFolder || folderName == downloadingFolder)
        {
            return;
        }

        downloadingFolder = folderName;
        // Written before the request is sent and cleared only after valid texts are stored, so a
        // failed or empty download is also tried again by Start.
        DeviceData.NotifFolderToDownload = folderName;
        string url = CommonMethods.CombineUrl(CommonMethods.CombineUrl(RV.RV.NotificationAssetsURL, folderName), NOTIFICATIONS_FILE);
        request.SendRequest(url, TIMEOUT);
    }

    public bool IsDownloaded()
    {
        // True once any JSON is stored; OnRequestFinished stores only JSON that holds at least one
        // notification.
        return !string.IsNullOrEmpty(DeviceData.NotificationJsonString);
    }

    public Data? GetRandomData()
    {
        // The stored JSON is parsed again on each call. The result is null when nothing is stored
        // or no notifications are found.
        List<Data> texts = ReadTexts(DeviceData.NotificationJsonString);
        if (texts.Count == 0)
        {
            return null;
        }

        return texts.RandomElement();
    }

    public void DisableAllNotifications()
    {
        SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
    }

    private void Awake()
    {
        // The request component is created and subscribed in Awake, so it already exists when
        // Start may call DownloadAssets.
        request = gameObject.AddComponent<HttpRequest>();
        request.OnRequestFinished += OnRequestFinished;
    }

    private void Start()
    {
        if (!string.IsNullOrEmpty(DeviceData.NotifFolderToDownload))
        {
            DownloadAssets(DeviceData.NotifFolderToDownload);
        }
    }

    private void OnRequestFinished()
    {
        // downloadingFolder is cleared before any early return, so a failed or empty download can
        // be asked for again in the same session.
        string folderName = downloadingFolder;
        downloadingFolder = null;

        if (request.p_error != HttpRequest.RequestError.NONE)
        {
            Debug.LogWarning("Notification texts of " + folderName + " not downloaded: " + request.p_errorMessage);
            return;
        }

        string json = Encoding.UTF8.GetString(request.p_fileData);
        // Checked before storing, so a payload without notifications never replaces texts that are
        // already kept.
        if (ReadTexts(json).Count == 0)
        {
            Debug.LogWarning("Notification texts of " + folderName + " have no notifications");
            return;
        }

        DeviceData.NotificationJsonString = json;
        DeviceData.NotifLastDownloadedFolder = folderName;
        DeviceData.NotifFolderToDownload = string.Empty;
    }

    private static List<Data> ReadTexts(string json)
    {
        var texts = new List<Data>();
        // Empty text skips parsing. When no notifications array is found, an empty list is
        // returned.
        JSONNode root = string.IsNullOrEmpty(json) ? null : JSONNode.Parse(json);
        JSONArray notifications = root == null ? null : root["notifications"].AsArray;
        if (notifications == null)
        {
            return texts;
        }

        foreach (JSONNode notification in notifications)
        {
            texts.Add(new Data { title = notification["title"].Value, message = notification["message"].Value });
        }

        return texts;
    }
}
