/*
 * Checks internet reachability on a background thread by opening a stream to a fixed web address,
 * and exposes the result. Update counts a cooldown down in unscaled time. Once it drops below
 * zero, Update sets it to a huge value so no second check overlaps. The worker resets it to 120
 * seconds after success or 45 after a WebException.
 */
using System.Net;
using System.Threading;
using UnityEngine;

public class NetworkChecker : Singleton<NetworkChecker>
{
    /// <summary>
    /// Volatile because the worker thread writes it and the main thread reads it; false until a
    /// check succeeds.
    /// </summary>
    private volatile bool m_isConnectedToInternet;
    private volatile float m_cooldownTime;
    public bool p_isConnectedToInternet => m_isConnectedToInternet;

    private void Update()
    {
        m_cooldownTime -= Time.unscaledDeltaTime;
        if (m_cooldownTime < 0)
        {
            m_cooldownTime = 9999999;
            DetermineNetworkReachability();
        }
    }

    private void NetworkReachabilityWorker()
    {
        WebClient client = null;
        System.IO.Stream stream = null;

        try
        {
            client = new WebClient();
            stream = client.OpenRead("http://www.google.com");
            m_isConnectedToInternet = true;
        }
        catch (WebException)
        {
            m_isConnectedToInternet = false;
        }
        finally
        {
            client?.Dispose();
            stream?.Dispose();
            m_cooldownTime = m_isConnectedToInternet ? 120 : 45;
        }
    }

    private void DetermineNetworkReachability()
    {
        Thread myThread = new Thread(new ThreadStart(NetworkReachabilityWorker));
        myThread.Start();
    }
}
