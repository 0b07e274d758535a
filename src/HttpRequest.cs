/*
 * Wraps one WWW request at a time in a component that is polled each frame. SendRequest starts the
 * request and sets p_loading. Update then counts down the timeout. Once the request errors,
 * finishes or runs out of time, Update fills p_error, p_errorMessage, p_fileData and
 * p_httpResponseCode, clears the request and raises OnRequestFinished. The p_ properties hold the
 * outcome when that callback fires.
 */
using System;
using UnityEngine;
 
public class HttpRequest : MonoBehaviour {
    
    public enum RequestError { NONE, EMPTY_RESPONSE, TIMEOUT, OTHER}
    public bool p_loading {get; private set;}
    public RequestError p_error { get; private set; }
    public string p_errorMessage{get;private set;}
    public byte[] p_fileData{get; private set;}
    public int p_httpResponseCode { get; private set; }

    /// <summary>
    /// Starts as an empty delegate so it can be invoked with no subscribers.
    /// </summary>
    public System.Action OnRequestFinished = delegate{};

    private float m_timeout;
    private WWW m_wwwRequest;

    void Awake()
    {
        p_loading = false;
        p_errorMessage = null;
        p_fileData = null;
        p_error = RequestError.NONE;
    }

    /// <summary>
    /// Branches run in order: an error wins, then an empty or full finish, and the timeout counts
    /// only while unfinished. A 5 second timeout at 60 frames per second ends after about 300
    /// pending frames.
    /// </summary>
    void Update()
    {
       if(m_wwwRequest != null) 
       {
           m_timeout -= Time.deltaTime;
           if(!string.IsNullOrEmpty(m_wwwRequest.error))
           {
                p_errorMessage = m_wwwRequest.error;
                p_error = RequestError.OTHER;
                p_loading = false;
                p_httpResponseCode = getResponseCode(m_wwwRequest);
                m_wwwRequest = null;
                p_fileData = null;
                OnRequestFinished();
           }
           else if(m_wwwRequest.isDone && (m_wwwRequest.bytesDownloaded <= 0 || m_wwwRequest.text == null))
           {
                p_errorMessage = "REQUEST EMPTY RESPONSE";
                p_loading = false;
                p_httpResponseCode = getResponseCode(m_wwwRequest);
                m_wwwRequest = null;
                p_fileData = null;
                p_error = RequestError.EMPTY_RESPONSE;
                OnRequestFinished();
           }
           else if(m_wwwRequest.isDone)
           {
                p_errorMessage = null;
                p_loading = false;
                try
                {
                    p_fileData = m_wwwRequest.bytes;
                    p_error = RequestError.NONE;
                }
                catch(Exception e)
                {
                    p_errorMessage = e.Message;
                    p_error = RequestError.OTHER;
                }
                p_httpResponseCode = getResponseCode(m_wwwRequest);
                m_wwwRequest = null;
                OnRequestFinished();
           }
           else if(m_timeout < 0)
           {
                p_errorMessage = "REQUEST TIMEOUT";
                p_loading = false;
                p_fileData = null;
                p_error = RequestError.TIMEOUT;
                p_httpResponseCode = getResponseCode(m_wwwRequest);
                // Only the timeout path disposes the request, which stops the download that is
                // still running.
                m_wwwRequest.Dispose();
                m_wwwRequest = null;
                OnRequestFinished();
           }
       }
    }

    /// <summary>
    /// Only one request is tracked: a new call replaces m_wwwRequest, so an earlier one is no
    /// longer polled or reported.
    /// </summary>
    public void SendRequest(string url, float timeout = 5f, WWWForm form = null)
    {
        m_timeout = timeout;

        p_error = RequestError.NONE;
        p_errorMessage = null;

        if(form != null)
        {
            m_wwwRequest = new WWW(url,form);
        }
        else
        {
            m_wwwRequest = new WWW(url);
        }
        p_loading = true;
    }

    /// <summary>
    /// Returns 0 when there are no headers or no STATUS entry, and -1 if reading them throws.
    /// </summary>
    private int getResponseCode(WWW request)
    {
        int statusCode = 0;
        try
        {
            if (request.responseHeaders == null)
            {
                Debug.LogWarning("no response headers.");
            }
            else
            {
                if (!request.responseHeaders.ContainsKey("STATUS"))
                {
                    Debug.LogWarning("response headers has no STATUS.");
                }
                else
                {
                    statusCode = parseResponseCode(request.responseHeaders["STATUS"]);
                }
            }
        }
        catch(Exception e)
        {
            statusCode = -1;
            Debug.LogWarning("Response Exeption " + e.Message);
        }
        return statusCode;
    }

    /// <summary>
    /// Takes the second space-separated part. "HTTP/1.1 404 Not Found" gives 404, while "HTTP/1.1
    /// 200" has fewer than three parts and gives 0, as does a code that does not parse.
    /// </summary>
    private int parseResponseCode(string statusLine)
    {
        int result = 0; 
        string[] components = statusLine.Split(' ');
        if (components.Length < 3)
        {
            Debug.LogError("invalid response status: " + statusLine);
        }
        else
        {
            if (!int.TryParse(components[1], out result))
            {
                Debug.LogError("invalid response code: " + components[1]);
            }
        }
        return result;
    }
}
