/*
 * Adds an HttpListener front on a free loopback port to the shared moto fixture, and Region sends
 * AWS clients to that front. A background loop takes each request and answers it on its own task.
 * DescribeVolumeStatus is built locally from the VolumeId form fields. Any other request goes to
 * moto with the same method, path, body and most headers, and moto's status and body are copied
 * back. Dispose closes the listener, which makes GetContext throw and ends the loop, then disposes
 * the client and the base fixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.VIM.Pollers.Tests
{
    /// <summary>
    /// moto_server on 127.0.0.1:15033 behind a front on another port of 127.0.0.1 that the region points at. moto has no
    /// DescribeVolumeStatus: the front answers it with status "ok" for each volume asked for and hands every other
    /// request on to moto.
    /// </summary>
    public sealed class MotoServer : TestSupport.MotoServer
    {
        private readonly HttpListener front = new HttpListener();
        private readonly HttpClient http = new HttpClient();

        public MotoServer()
            : base(15033)
        {
            string frontUrl = "http://127.0.0.1:" + TestHost.FreePort() + "/";
            front.Prefixes.Add(frontUrl);
            front.Start();
            // The loop runs on a pool thread and is never awaited.
            Task.Run(() => Serve());
            Region = new AwsRegion { Id = 1, Name = "us-east-1", AlternativeServiceUrl = frontUrl.TrimEnd('/') };
        }

        public AwsRegion Region { get; }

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
                    // Any exception from GetContext ends the loop, not only the one caused by
                    // Close.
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
                // The body is read once and kept, because it is both searched for the action and
                // forwarded unchanged.
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            string form = Encoding.UTF8.GetString(body);
            HttpStatusCode status = HttpStatusCode.OK;
            byte[] answer;
            if (form.Contains("Action=DescribeVolumeStatus"))
            {
                // Example: a body with VolumeId.1=vol-a&VolumeId.2=vol-b gives two items, each
                // with status ok; the text after the first '=' is URL-unescaped.
                var items = form.Split('&').Where(p => p.StartsWith("VolumeId.")).Select(p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)))
                    .Select(id => "<item><volumeId>" + id + "</volumeId><volumeStatus><status>ok</status></volumeStatus></item>");
                answer = Encoding.UTF8.GetBytes("<DescribeVolumeStatusResponse xmlns=\"http://ec2.amazonaws.com/doc/2016-11-15/\"><requestId>1</requestId><volumeStatusSet>"
                    + string.Concat(items) + "</volumeStatusSet></DescribeVolumeStatusResponse>");
            }
            else
            {
                var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), Url + context.Request.RawUrl) { Content = new ByteArrayContent(body) };
                // Host, Content-Length, Connection and Expect are left to HttpClient to set for
                // the new request. A header the request headers reject, such as Content-Type, is
                // added to the content headers instead.
                foreach (string name in context.Request.Headers.AllKeys.Where(n => n != "Host" && n != "Content-Length" && n != "Connection" && n != "Expect"))
                {
                    if (!request.Headers.TryAddWithoutValidation(name, context.Request.Headers[name]))
                        request.Content.Headers.TryAddWithoutValidation(name, context.Request.Headers[name]);
                }
                // Blocks the handler's task until moto answers.
                HttpResponseMessage response = http.SendAsync(request).Result;
                status = response.StatusCode;
                answer = response.Content.ReadAsByteArrayAsync().Result;
            }
            context.Response.StatusCode = (int)status;
            // Every answer is labelled text/xml, whatever type moto sent.
            context.Response.ContentType = "text/xml";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        public override void Dispose()
        {
            front.Close();
            http.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// One MotoServer is shared by every test class in the moto collection, and xUnit runs those
    /// classes one after another.
    /// </summary>
    [CollectionDefinition("moto")]
    public class MotoCollection : ICollectionFixture<MotoServer>
    {
    }
}
