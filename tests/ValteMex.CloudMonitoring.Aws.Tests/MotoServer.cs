using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Amazon.EC2;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using Xunit;

namespace ValteMex.CloudMonitoring.Aws.Tests
{
    /// <summary>
    /// The AWS side: moto_server on 127.0.0.1:15015, started here (and stopped again) unless something already listens
    /// there. The product's clients reach it through the region's AlternativeServiceUrl.
    /// </summary>
    public sealed class MotoServer : IDisposable
    {
        public const string Url = "http://127.0.0.1:15015";
        private const int Port = 15015;

        private readonly Process _process;
        private readonly HttpClient _http = new HttpClient();

        public MotoServer()
        {
            if (!IsListening())
            {
                _process = Process.Start(new ProcessStartInfo("moto_server", "-H 127.0.0.1 -p " + Port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                });
                _process.OutputDataReceived += (sender, e) => { };
                _process.ErrorDataReceived += (sender, e) => { };
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
                for (int i = 0; i < 300 && !IsListening(); i++)
                {
                    Thread.Sleep(100);
                }
            }
            Settings = new AwsClientSettings(new AwsCredentials { AccessKeyId = "AKIDTEST", SecretAccessKey = "secret" });
            Region = new AwsRegion { Id = 1, Name = "us-east-1", AlternativeServiceUrl = Url };
            Ec2 = new AmazonEC2Client(new BasicAWSCredentials("AKIDTEST", "secret"), new AmazonEC2Config { ServiceURL = Url });
        }

        public AwsClientSettings Settings { get; }

        public AwsRegion Region { get; }

        /// <summary>
        /// The real EC2 client, for creating what the tests then read through the product's clients.
        /// </summary>
        public AmazonEC2Client Ec2 { get; }

        /// <summary>
        /// Posts one query-protocol call (the set-up calls the stand-in clients do not have) to the named service.
        /// </summary>
        public string Query(string service, string action, string version, params string[] nameValues)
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
            HttpResponseMessage response = _http.SendAsync(request).Result;
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, body);
            return body;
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
            Ec2.Dispose();
            _http.Dispose();
            if (_process != null && !_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
        }
    }

    [CollectionDefinition("moto")]
    public class MotoCollection : ICollectionFixture<MotoServer>
    {
    }
}
