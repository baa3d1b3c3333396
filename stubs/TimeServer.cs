// Stand-in for the web time service that CameraFly asks: each GET gets "0=" and the Unix time in ms.
using System.Net;
using System.Net.Sockets;

public static class TimeServer
{
    public static int Start()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                using var client = listener.AcceptTcpClient();
                var reader = new StreamReader(client.GetStream());
                while (reader.ReadLine() is { Length: > 0 }) { }
                var answer = "HTTP/1.0 200 OK\r\n\r\n0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                client.GetStream().Write(System.Text.Encoding.ASCII.GetBytes(answer));
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}
