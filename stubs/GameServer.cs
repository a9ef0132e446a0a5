// Stand-in for the game's server: a small HTTP server on 127.0.0.1, on a free port. It answers each
// path with the body it was given (404 for any other path) and records the requests it had. It also
// stands in for Facebook's picture server: the start and the tests point FacebookPicture.ourPictureURL
// at it.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
    /// <summary>Path (without the query) to the JSON body it answers.</summary>
    public readonly ConcurrentDictionary<string, string> myRoutes = new ConcurrentDictionary<string, string>();
    public readonly ConcurrentQueue<string> myRequests = new ConcurrentQueue<string>();
    /// <summary>host:port, as the game's NetworkManager.OutGameServerURL takes it.</summary>
    public readonly string myAddress;
    private readonly HttpListener myListener = new HttpListener();

    public GameServer()
    {
        TcpListener lProbe = new TcpListener(IPAddress.Loopback, 0);
        lProbe.Start();
        myAddress = "127.0.0.1:" + ((IPEndPoint)lProbe.LocalEndpoint).Port;
        lProbe.Stop();
        myListener.Prefixes.Add("http://" + myAddress + "/");
        myListener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        myListener.Close();
    }

    private async Task Serve()
    {
        while (myListener.IsListening)
        {
            HttpListenerContext lContext;
            try
            {
                lContext = await myListener.GetContextAsync();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (System.ObjectDisposedException)
            {
                return;
            }
            myRequests.Enqueue(lContext.Request.HttpMethod + " " + lContext.Request.Url.PathAndQuery);
            bool lFound = myRoutes.TryGetValue(lContext.Request.Url.AbsolutePath, out string lBody);
            byte[] lBytes = Encoding.UTF8.GetBytes(lFound ? lBody : "not found");
            lContext.Response.StatusCode = lFound ? 200 : 404;
            lContext.Response.ContentType = "application/json";
            lContext.Response.OutputStream.Write(lBytes, 0, lBytes.Length);
            lContext.Response.Close();
        }
    }
}
