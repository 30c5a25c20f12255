// Stand-in for the Unity engine (not the real engine): WWWForm and UnityEngine.Networking's
// UnityWebRequest, doing real HTTP with System.Net.Http.HttpClient on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Form fields sent as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        readonly List<string> m_Fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        /// <summary>Adds name=value, both url-encoded from the bytes of the given encoding.</summary>
        public void AddField(string fieldName, string value, Encoding e)
        {
            m_Fields.Add(UrlEncode(fieldName, e) + "=" + UrlEncode(value ?? "", e));
        }

        /// <summary>The fields joined with '&amp;', as ASCII bytes.</summary>
        public byte[] data
        {
            get { return Encoding.ASCII.GetBytes(string.Join("&", m_Fields)); }
        }

        // Letters, digits and -_.* stay; a space becomes '+'; every other byte becomes %XX.
        static string UrlEncode(string s, Encoding e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
                    || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append('+');
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Holds the response body.</summary>
    public class DownloadHandler
    {
        volatile string m_Text = "";

        public string text
        {
            get { return m_Text; }
            internal set { m_Text = value ?? ""; }
        }
    }

    /// <summary>Returned by SendWebRequest; a coroutine that yields it waits until the request has finished.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>
    /// An HTTP request. After it finishes: isNetworkError when no response came, isHttpError when
    /// the status is 400 or more, error describing either, downloadHandler.text the body.
    /// </summary>
    public class UnityWebRequest
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly string m_Url;
        readonly string m_Method;
        readonly byte[] m_Body;
        volatile bool m_IsNetworkError;
        volatile bool m_IsHttpError;
        volatile string m_Error;
        UnityWebRequestAsyncOperation m_Operation;

        UnityWebRequest(string url, string method, byte[] body)
        {
            m_Url = url;
            m_Method = method;
            m_Body = body;
            downloadHandler = new DownloadHandler();
        }

        public DownloadHandler downloadHandler { get; }

        public bool isNetworkError
        {
            get { return m_IsNetworkError; }
        }

        public bool isHttpError
        {
            get { return m_IsHttpError; }
        }

        public string error
        {
            get { return m_Error; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", null);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST", formData.data);
        }

        /// <summary>Starts the request on a background task (once); yield the result to wait for it.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null)
                return m_Operation;
            m_Operation = new UnityWebRequestAsyncOperation();
            Task.Run(Run);
            return m_Operation;
        }

        async Task Run()
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(m_Method), m_Url))
                {
                    if (m_Body != null)
                    {
                        request.Content = new ByteArrayContent(m_Body);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        int status = (int)response.StatusCode;
                        if (status >= 400)
                        {
                            m_Error = "HTTP/1.1 " + status + " " + response.ReasonPhrase;
                            m_IsHttpError = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.Message + " (" + e.InnerException.Message + ")" : e.Message;
                m_IsNetworkError = true;
            }
            finally
            {
                m_Operation.isDone = true;
            }
        }
    }
}
