/*
 * Downloads a RabbitMQ management API response from the local machine into the diagnostics zip,
 * using the API path, entry name and description read from the task's XML node.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Swis.PubSub.MessageBus;

namespace ValteMex.Diagnostics
{
    class RabbitMQApiTask : Task
    {
        private string _description;

        public RabbitMQApiTask(XmlNode node)
        {
            QueryString = GetAttribute(node, "QueryString", false);
            OutputFile = GetAttribute(node, "OutputFile", false);
            _description = GetAttribute(node, "Description", false);
        }

        public string QueryString { get; private set; }

        public string OutputFile { get; private set; }

        public override string Description
        {
            get { return _description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            var provider = new MessageBusConnectionProvider();
            var credential = provider.GetCredential();
            var localhost = new Uri($"http://localhost:15672/api/{QueryString}");
            var request = WebRequest.CreateHttp(localhost);
            // Authenticates with the user name and password of the message bus credential.
            request.Credentials = new NetworkCredential(credential.Username, credential.Password);
            // The response and its stream stay open until AddStreamToZip has copied the body into
            // the zip.
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                AddStreamToZip(stream, OutputFile, zipStream);
            }
        }
    }
}
