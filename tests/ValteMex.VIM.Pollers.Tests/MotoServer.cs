using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Amazon.EC2;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using Xunit;

namespace ValteMex.VIM.Pollers.Tests
{
    /// <summary>
    /// The AWS side: moto_server on 127.0.0.1:15033, started here (and stopped again) unless something already listens
    /// there, behind a front on another port of 127.0.0.1 that the region points at. moto has no DescribeVolumeStatus:
    /// the front answers it with status "ok" for each volume asked for and hands every other request on to moto.
    /// </summary>
    public sealed class MotoServer : IDisposable
    {
        public const string Url = "http://127.0.0.1:15033";
        private const int Port = 15033;

        private readonly Process process;
        private readonly HttpListener front = new HttpListener();
        private readonly HttpClient http = new HttpClient();

        public MotoServer()
        {
            if (!IsListening())
            {
                process = Process.Start(new ProcessStartInfo("moto_server", "-H 127.0.0.1 -p " + Port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                });
                process.OutputDataReceived += (sender, e) => { };
                process.ErrorDataReceived += (sender, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                for (int i = 0; i < 300 && !IsListening(); i++)
                {
                    Thread.Sleep(100);
                }
            }
            var portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            string frontUrl = "http://127.0.0.1:" + ((IPEndPoint)portFinder.LocalEndpoint).Port + "/";
            portFinder.Stop();
            front.Prefixes.Add(frontUrl);
            front.Start();
            Task.Run(() => Serve());
            Region = new AwsRegion { Id = 1, Name = "us-east-1", AlternativeServiceUrl = frontUrl.TrimEnd('/') };
            Ec2 = new AmazonEC2Client(new BasicAWSCredentials("AKIDTEST", "secret"), new AmazonEC2Config { ServiceURL = Url });
        }

        public AwsRegion Region { get; }

        /// <summary>
        /// The real EC2 client, for creating what the tests then poll.
        /// </summary>
        public AmazonEC2Client Ec2 { get; }

        /// <summary>
        /// Posts one query-protocol call (CloudWatch, Auto Scaling) to moto.
        /// </summary>
        public void Query(string service, string action, string version, params string[] nameValues)
        {
            var form = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Action", action),
                new KeyValuePair<string, string>("Version", version)
            };
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            }
            var request = new HttpRequestMessage(HttpMethod.Post, Url + "/") { Content = new FormUrlEncodedContent(form) };
            request.Headers.TryAddWithoutValidation("Authorization",
                "AWS4-HMAC-SHA256 Credential=AKIDTEST/20200101/us-east-1/" + service + "/aws4_request, SignedHeaders=host, Signature=0");
            HttpResponseMessage response = http.SendAsync(request).Result;
            Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = front.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            string form = Encoding.UTF8.GetString(body);
            HttpStatusCode status = HttpStatusCode.OK;
            byte[] answer;
            if (form.Contains("Action=DescribeVolumeStatus"))
            {
                var items = form.Split('&').Where(p => p.StartsWith("VolumeId.")).Select(p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)))
                    .Select(id => "<item><volumeId>" + id + "</volumeId><volumeStatus><status>ok</status></volumeStatus></item>");
                answer = Encoding.UTF8.GetBytes("<DescribeVolumeStatusResponse xmlns=\"http://ec2.amazonaws.com/doc/2016-11-15/\"><requestId>1</requestId><volumeStatusSet>"
                    + string.Concat(items) + "</volumeStatusSet></DescribeVolumeStatusResponse>");
            }
            else
            {
                var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), Url + context.Request.RawUrl) { Content = new ByteArrayContent(body) };
                foreach (string name in context.Request.Headers.AllKeys.Where(n => n != "Host" && n != "Content-Length" && n != "Connection" && n != "Expect"))
                {
                    if (!request.Headers.TryAddWithoutValidation(name, context.Request.Headers[name]))
                        request.Content.Headers.TryAddWithoutValidation(name, context.Request.Headers[name]);
                }
                HttpResponseMessage response = http.SendAsync(request).Result;
                status = response.StatusCode;
                answer = response.Content.ReadAsByteArrayAsync().Result;
            }
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "text/xml";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        private static bool IsListening()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect("127.0.0.1", Port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            front.Close();
            Ec2.Dispose();
            http.Dispose();
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit(5000);
            }
        }
    }

    [CollectionDefinition("moto")]
    public class MotoCollection : ICollectionFixture<MotoServer>
    {
    }
}
