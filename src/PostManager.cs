/*
 * Builds signed form posts for a license-key check and an "open" check, and sends them to a server
 * whose JSON reply carries a status code. Each form holds an action name, a timestamp, a game id
 * and a token: the MD5 hex of a secret, the timestamp and one more field, wrapped in fixed
 * separators. The open check goes through PostWeb, a blocking call that returns the code directly.
 * The key check goes through SendKeyWebnew, which starts the Post coroutine; on success, Post
 * passes the code to the KeyUIControl on the key panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Net;
using UnityEngine.Networking;
using System.Security.Cryptography;

public class PostManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake with no guard, so if several PostManagers exist, the last one to wake is the
    /// one other code reaches.
    /// </summary>
    public static PostManager instance;
    private string _secretKey = "YOUR_SECRET_KEY";
    public string _secretCheck = "YOUR_SECRET_CHECK";
    public string _GameId = "YOUR_GAME_ID";
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public string SendKeyWeb(string m_Url,string m_Key)
    {
        return string.Empty;
    }
    public string SendCheckKeyWeb(string m_Url)
    {
        string sendData = CreatePostDataCheck();
        return PostWeb(m_Url, sendData);
    }

    public string CreatePostDataCheck()
    {
        // The epoch is converted to local time so that subtracting it from the local DateTime.Now
        // gives seconds since 1970; the long cast drops the fraction, so 12.9 s becomes 12.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long stamp = (long)(DateTime.Now - startTime).TotalSeconds;
        WWWForm form = new WWWForm();
        form.AddField("ac", "checkopen", Encoding.UTF8);
        form.AddField("ts", stamp.ToString(), Encoding.UTF8);
        form.AddField("gid", _GameId, Encoding.UTF8);

        // The server is expected to rebuild the same string from the posted ts and gid and compare
        // hashes, so the separators and field order here must not change.
        MD5 md = new MD5CryptoServiceProvider();
        string md5Steing = string.Format("#{0}*{1}|{2}$", _secretCheck, stamp, _GameId);
        byte[] fromData = System.Text.Encoding.UTF8.GetBytes(md5Steing);
        byte[] targetData = md.ComputeHash(fromData);
        string destString = string.Empty;
        // Each hash byte becomes two lowercase hex characters; PadLeft turns a byte of 10 from "a"
        // into "0a", so the 16-byte digest always gives a 32-character token.
        for (int i = 0; i < targetData.Length; i++)
        {
            destString += System.Convert.ToString(targetData[i], 16).PadLeft(2, '0');
        }
        form.AddField("token", destString, Encoding.UTF8);
        // The encoded form body is returned as text, and PostWeb turns it back into UTF-8 bytes,
        // so the url-encoded field data reaches the server unchanged.
        return System.Text.Encoding.UTF8.GetString(form.data);
    }

    /// <summary>
    /// Unlike the open check, the hash covers the key itself rather than the game id, and it is
    /// signed with _secretKey. Only the key's length is logged, with 0 for a null key.
    /// </summary>
    public WWWForm CreatePostDataKey(string m_Key)
    {
        UnityEngine.Debug.Log("CheckKey Start To Post");
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long stamp = (long)(DateTime.Now - startTime).TotalSeconds;
        WWWForm form = new WWWForm();
        form.AddField("ac", "checkkey", Encoding.UTF8);
        form.AddField("ts", stamp.ToString(), Encoding.UTF8);
        form.AddField("key", m_Key, Encoding.UTF8);
        form.AddField("gid", _GameId, Encoding.UTF8);

        MD5 md = new MD5CryptoServiceProvider();
        string md5Steing = string.Format("#{0}*{1}|{2}$", _secretKey, stamp, m_Key);
        print("CheckKey Key length = " + (m_Key == null ? 0 : m_Key.Length));
        byte[] fromData = System.Text.Encoding.UTF8.GetBytes(md5Steing);
        byte[] targetData = md.ComputeHash(fromData);
        string destString = string.Empty;
        for (int i = 0; i < targetData.Length; i++)
        {
            destString += System.Convert.ToString(targetData[i], 16).PadLeft(2, '0');
        }
        print("CheckKey token created");
        form.AddField("token", destString, Encoding.UTF8);
        return form;
    }

    /// <summary>
    /// Blocks the calling thread until the server replies and gives back only the "code" field of
    /// the JSON reply. Network or HTTP failures are not caught here and reach the caller.
    /// </summary>
    public string PostWeb(string m_Url,string m_Data)
    {
        byte[] bs = Encoding.UTF8.GetBytes(m_Data);

        var request = (HttpWebRequest)WebRequest.Create(new Uri(m_Url));
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded;charset=UTF8";
        request.ContentLength = bs.Length;

        UnityEngine.Debug.Log("CheckKey Write Stream");
        using (Stream reqStream = request.GetRequestStream())
        {
            reqStream.Write(bs, 0, bs.Length);
        }

        UnityEngine.Debug.Log("CheckKey Get Stream");
        using (WebResponse response = request.GetResponse())
        {
            Stream myResponseStream = response.GetResponseStream();
            StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("UTF-8"));
            string retString = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();

            ResData _resData = (ResData)UnityEngine.JsonUtility.FromJson(retString, typeof(ResData));
            UnityEngine.Debug.Log("_resData.code = " + _resData.code);

            return _resData.code;
        }
    }

    IEnumerator Get()
    {
        UnityWebRequest webRequest = UnityWebRequest.Get("http://www.baidu.com");
        yield return webRequest.SendWebRequest();//代替yield return webRequest.Send();，Send方法已废弃
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {            
          		Debug.Log(webRequest.downloadHandler.text);
            }
    }
    /// <summary>
    /// Runs as a coroutine until the request finishes. Errors are only logged. On success, the code
    /// is handed to the key panel, but only if the panel is found at that exact scene path;
    /// otherwise the reply is only logged.
    /// </summary>
    public IEnumerator Post(string m_url, WWWForm m_form)
    {
        UnityWebRequest webRequest = UnityWebRequest.Post(m_url, m_form);
        UnityEngine.Debug.Log("等待返回值");
        yield return webRequest.SendWebRequest();//代替yield return webRequest.Send();，Send方法已废弃
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
          	Debug.Log(webRequest.error);
        }
        else
        {
          	Debug.Log("输出返回值");
          	Debug.Log(webRequest.downloadHandler.text);

            GameObject go = UnityEngine.GameObject.Find("Canvas/Gen/HYKeyPanel");
            if (go != null)
            {
                string resString = webRequest.downloadHandler.text;
                ResData _resData = (ResData)UnityEngine.JsonUtility.FromJson(resString, typeof(ResData));
                UnityEngine.Debug.Log("_resData.code = " + _resData.code);

                // This assumes the panel carries a KeyUIControl; if it does not, GetComponent
                // returns null and the call throws.
                go.GetComponent<KeyUIControl>().CheckKeyRes(_resData.code);
            }

        }
    }

    /// <summary>
    /// The coroutine runs on this component, so disabling or destroying its object stops the
    /// request before any result reaches the panel.
    /// </summary>
    public void SendKeyWebnew(string m_Url, string m_Key)
    {
        WWWForm form = CreatePostDataKey(m_Key);
        StartCoroutine(Post(m_Url, form));
    }

    /// <summary>
    /// Mirrors the server's JSON reply; JsonUtility fills only the fields named code and msg.
    /// </summary>
    public class ResData
    {
        public string code;
        public string msg;
    }
}
