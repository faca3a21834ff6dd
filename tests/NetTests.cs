/*
 * Checks HttpGet and HttpPost against a one-shot local HttpListener, and SmtpSendMail against a
 * local aiosmtpd server and against a port with nothing listening.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Xunit;

public class NetTests
{
    /// <summary>
    /// Binding to port 0 lets the system choose a free port, which is then released for the caller
    /// to use.
    /// </summary>
    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Answers one request with its method, content type and body, in gb2312.</summary>
    static string Serve(System.Func<string, string> call)
    {
        string prefix = "http://127.0.0.1:" + FreePort() + "/";
        using (var listener = new HttpListener())
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            // The accept is started before the client call, so the request the call sends is the
            // one answered; the reply reads "中 method content-type path body".
            Task answer = listener.GetContextAsync().ContinueWith(t =>
            {
                HttpListenerContext context = t.Result;
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] reply = Encoding.GetEncoding("gb2312").GetBytes("中 " + context.Request.HttpMethod + " " + context.Request.ContentType + " " + context.Request.Url.PathAndQuery + " " + body);
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });
            string result = call(prefix);
            // Waiting makes the response finish, and any server-side exception surface, before the
            // listener is disposed.
            answer.Wait();
            return result;
        }
    }

    [Fact]
    public void HttpGetReadsTheAnswerInTheGivenEncoding()
    {
        // GET has no content type and no body, so those fields are empty and leave a double space
        // and a trailing space; 中 only comes back right if the gb2312 decoding is used.
        Assert.Equal("中 GET  /a?b=1 ", Serve(url => Util.HttpGet(url + "a?b=1", 5000, Encoding.GetEncoding("gb2312"))));
    }

    [Fact]
    public void HttpPostSendsAForm()
    {
        // The reply must show a form-encoded POST to the root carrying the given body.
        Assert.EndsWith(" POST application/x-www-form-urlencoded / user=li&pwd=1", Serve(url => Util.HttpPost(url, "user=li&pwd=1", 5000)));
    }

    [Fact]
    public void SmtpSendMailReachesTheServerOrSaysFalse()
    {
        int port = FreePort();
        // -u keeps Python's output unbuffered; aiosmtpd listens on the chosen port and prints what
        // it receives.
        var info = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process server = Process.Start(info))
        {
            Task<string> output = server.StandardOutput.ReadToEndAsync();
            // Poll up to 100 times at 100 ms, about ten seconds, until the server accepts
            // connections.
            for (int i = 0; i < 100 && !Listening(port); i++)
                Thread.Sleep(100);
            bool sent = Util.SmtpSendMail("to@example.com", "from@example.com", "Weekly report", "Body text", "user", "pwd", "127.0.0.1", port);
            // Killing the server ends its output so ReadToEndAsync completes with the printed
            // message.
            server.Kill();
            Assert.True(sent);
            Assert.Contains("Subject: Weekly report", output.Result);
        }
        // A just-freed port has no server, so sending must return false rather than throw.
        Assert.False(Util.SmtpSendMail("to@example.com", "from@example.com", "s", "b", "user", "pwd", "127.0.0.1", FreePort()));
    }

    static bool Listening(int port)
    {
        try
        {
            new TcpClient("127.0.0.1", port).Close();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }
}
