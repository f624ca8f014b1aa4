using System;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace PollerCollectorHost
{
    /// <summary>
    /// Plays the collector that runs pollers: reads a job (JSON, types named by "$type"), creates
    /// the assigned poller by its poller type through PollerFactory, initializes it, polls the node
    /// and prints the result as the collector hands it on (its data contract). A job with an
    /// inventory runs that inventory instead.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: PollerCollectorHost <job.json>");
                return 2;
            }

            // The collector loads its poller plugins before it looks pollers up.
            Assembly.Load("ValteMex.Orion.Core.Pollers");
            Assembly.Load("ValteMex.VIM.Pollers");

            // Layer2TopologyInventorySettings has no parameterless constructor: the job's values are set on an empty one.
            var resolver = new DefaultContractResolver();
            resolver.ResolveContract(typeof(Layer2TopologyInventorySettings)).DefaultCreator = () => new Layer2TopologyInventorySettings(string.Empty, false);
            var job = JsonConvert.DeserializeObject<CollectorJob>(File.ReadAllText(args[0]),
                new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, ContractResolver = resolver });

            object result;
            try
            {
                if (job.Inventory != null)
                {
                    result = job.Inventory.DoInventory(job.GlobalSettings, job.NodeSettings, job.InventorySettings, job.Credential);
                }
                else
                {
                    IPoller poller = PollerFactory.GetInstance().CreatePoller(job.Configuration.Assignment.PollerType);
                    var init = poller as IPollerInit;
                    if (init != null)
                    {
                        var services = new ServiceContainer();
                        services.AddService(typeof(IPollerProgressService), new ConsoleProgressService());
                        services.AddService(typeof(IPollerStateService), new FilePollerStateService(args[0] + ".state"));
                        init.Initialize(services);
                    }
                    result = poller.DoPoll(job.GlobalSettings, job.NodeSettings, job.Configuration.Settings, job.Credential);
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidCastException)
            {
                // The framework's validation refuses the job: the collector reports it and runs nothing.
                Console.Error.WriteLine("Job refused: {0}", ex.Message.Replace(Environment.NewLine, " "));
                return 1;
            }

            using (var writer = XmlWriter.Create(Console.Out, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                new DataContractSerializer(result.GetType()).WriteObject(writer, result);
            }
            Console.WriteLine();
            return 0;
        }
    }
}
