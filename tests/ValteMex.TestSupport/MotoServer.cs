using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using Amazon.EC2;
using Amazon.Runtime;
using Xunit;

namespace ValteMex.TestSupport
{
    /// <summary>
    /// The AWS side: moto_server on a port of 127.0.0.1, started here (and stopped again) unless something already
    /// listens there.
    /// </summary>
    public class MotoServer : IDisposable
    {
        private readonly Process process;
        private readonly HttpClient http = new HttpClient();

        public MotoServer(int port)
        {
            Url = "http://127.0.0.1:" + port;
            if (!TestHost.Listens(port))
            {
                process = TestHost.Start("moto_server", "-H 127.0.0.1 -p " + port);
                TestHost.WaitForListener(port, process);
            }
            Ec2 = new AmazonEC2Client(new BasicAWSCredentials("AKIDTEST", "secret"), new AmazonEC2Config { ServiceURL = Url });
        }

        public string Url { get; }

        /// <summary>
        /// The real EC2 client, for creating what the tests then read through the product's code.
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
            HttpResponseMessage response = http.SendAsync(request).Result;
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, body);
            return body;
        }

        public virtual void Dispose()
        {
            Ec2.Dispose();
            http.Dispose();
            TestHost.Stop(process);
        }
    }
}
