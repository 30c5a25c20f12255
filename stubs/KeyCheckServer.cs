// Stand-in for the key-check (licence) server (not the real server): a small HTTP listener on
// this machine that answers the game's form posts in the JSON that PostManager reads, and always
// refuses. The open check (ac=checkopen) answers "100" (a key is needed); every key
// (ac=checkkey) gets "102" (refused). It never answers with a success code.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class KeyCheckServer : IDisposable
{
    private HttpListener Listener = new HttpListener();
    public string Link;
    public int PostCount;

    public KeyCheckServer()
    {
        TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
        portFinder.Start();
        int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
        portFinder.Stop();
        Link = "http://127.0.0.1:" + port + "/codesapi.php";
        Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        Listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (Listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = Listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Interlocked.Increment(ref PostCount);
            string reply = form.Contains("ac=checkkey")
                ? "{\"code\":\"102\",\"msg\":\"key refused\"}"
                : "{\"code\":\"100\",\"msg\":\"key needed\"}";
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        Listener.Close();
    }
}
