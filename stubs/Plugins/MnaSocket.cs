// Stand-in for the network-acceleration SDK's MnaSocket: a plain TCP socket; its URL look-up answers the URL it was given.
using System;
using System.Net.Sockets;
using System.Text;

public class MnaSocket
{
    Socket socket;

    public int Init(string appId, string path) { return 0; }

    public int Connect(string host, int port, int netType, int mode, int timeout)
    {
        try
        {
            // The device's host table may send a named address elsewhere.
            string to;
            if (UnityEngine.WWW.redirects.TryGetValue(host + ":" + port, out to)) { host = to.Split(':')[0]; port = int.Parse(to.Split(':')[1]); }
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IAsyncResult r = socket.BeginConnect(host, port, null, null);
            if (!r.AsyncWaitHandle.WaitOne(timeout)) { socket.Close(); return -1; }
            socket.EndConnect(r);
            return 0;
        }
        catch (Exception) { return -1; }
    }

    public IAsyncResult BeginConnect(string host, int port, int netType, int mode, int timeout, AsyncCallback callback, object state)
    {
        Func<int> work = () => Connect(host, port, netType, mode, timeout);
        return work.BeginInvokeTask(callback, state);
    }

    public int EndConnect(IAsyncResult iar) { return ((System.Threading.Tasks.Task<int>)iar).Result; }

    public bool isConnected() { return socket != null && socket.Connected; }

    public int Send(byte[] data, int length)
    {
        try { return socket.Send(data, 0, length, SocketFlags.None); }
        catch (Exception) { return -1; }
    }

    public IAsyncResult BeginSend(byte[] data, int length, AsyncCallback callback, object state)
    {
        Func<int> work = () => Send(data, length);
        return work.BeginInvokeTask(callback, state);
    }

    public int EndSend(IAsyncResult iar) { return ((System.Threading.Tasks.Task<int>)iar).Result; }

    public int Receive(byte[] buffer, int length)
    {
        try { return socket.Receive(buffer, 0, length, SocketFlags.None); }
        catch (Exception) { return -1; }
    }

    public IAsyncResult BeginReceive(byte[] buffer, int length, AsyncCallback callback, object state)
    {
        Func<int> work = () => Receive(buffer, length);
        return work.BeginInvokeTask(callback, state);
    }

    public int EndReceive(IAsyncResult iar) { return ((System.Threading.Tasks.Task<int>)iar).Result; }

    public int Close()
    {
        if (socket == null) return -1;
        socket.Close();
        return 0;
    }

    public int getBetterUrl(string url, int netType, int mode, StringBuilder oriUrl, ref int oriUrlLen, ref int port, StringBuilder betterHost, ref int betterHostLen)
    {
        Uri uri;
        if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return -1;
        oriUrl.Clear().Append(url);
        oriUrlLen = url.Length;
        port = uri.Port;
        betterHost.Clear().Append(uri.Host);
        betterHostLen = uri.Host.Length;
        return 0;
    }

    public int HttpReport(string host, int timeout, int netType, int mode, bool success) { return 0; }
}

static class MnaSocketTasks
{
    public static IAsyncResult BeginInvokeTask(this Func<int> work, AsyncCallback callback, object state)
    {
        System.Threading.Tasks.Task<int> task = System.Threading.Tasks.Task.Factory.StartNew(s => work(), state);
        if (callback != null) task.ContinueWith(t => callback(t));
        return task;
    }
}
