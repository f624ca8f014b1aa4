/*
 * Checks the upload path of SendDiagnostics. The test writes a small file, sets the case id as the
 * view would, runs SendCommand, answers the resulting PUT on a local HttpListener and then waits
 * for the Status change. The request path must hold the case id and the file name, and the body
 * must be the file's contents.
 */
using System.IO;
using System.Net;
using System.Threading;
using ValteMex.Diagnostics.Strings;
using Xunit;

namespace ValteMex.Diagnostics.Tests
{
    public class SendDiagnosticsTests
    {
        [Fact]
        public void SendCommandUploadsTheFileToTheCaseOnceTheViewHasPushedTheCaseId()
        {
            string file = Path.Combine(Path.GetTempPath(), "ValteMexDiagnosticsTests", "send.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "diagnostics");
            var sendDiagnostics = new ViewModel.SendDiagnostics(file, null);
            // Set on any Status change; the test waits on it only after answering the upload.
            var sent = new ManualResetEvent(false);
            sendDiagnostics.PropertyChanged += (sender, e) => { if (e.PropertyName == "Status") sent.Set(); };

            using (var support = new HttpListener())
            {
                support.Prefixes.Add("http://127.0.0.1:17789/upload/");
                support.Start();
                var upload = support.BeginGetContext(null, null);

                // What the view's click pushes before it runs the command.
                sendDiagnostics.NetSuiteCaseId = "00123";
                Assert.True(sendDiagnostics.SendCommand.CanExecute(null));
                sendDiagnostics.SendCommand.Execute(null);

                // Execute returns before the server answers, so the upload runs in the background;
                // the test allows ten seconds for it to arrive.
                Assert.True(upload.AsyncWaitHandle.WaitOne(10000));
                HttpListenerContext context = support.EndGetContext(upload);
                Assert.Equal("PUT /upload/00123/send.zip", context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                Assert.Equal("diagnostics", new StreamReader(context.Request.InputStream).ReadToEnd());
                // Closing the response with the default status lets the upload complete, after
                // which Status is expected to change to the success text.
                context.Response.Close();
                Assert.True(sent.WaitOne(10000));
            }
            Assert.Equal(Resources.Diagnostics_Send_Succeeded, sendDiagnostics.Status);
        }
    }
}
