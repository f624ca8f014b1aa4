/*
 * Checks the business-layer service contract's description and the client proxy's error path. The
 * error path uses a Castle DynamicProxy channel that throws on every call.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using Castle.DynamicProxy;
using Xunit;

namespace ValteMex.VIM.Common.Tests
{
    public class BusinessLayerTests
    {
        private class FailingChannel : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                // Intercepts every call on the generated channel without calling a target, so any
                // operation fails with this FaultException.
                throw new FaultException("business layer is down");
            }
        }

        [Fact]
        public void ContractDescribesItsOperations()
        {
            ContractDescription contract = ContractDescription.GetContract(typeof(IVirtualizationBusinessLayer));

            // The contract's published name differs from the interface name; ContractDescription
            // reads it from the contract attributes.
            Assert.Equal("VirtualizationBusinessLayer", contract.Name);
            Assert.Contains(contract.Operations, o => o.Name == "ScheduleVMwareProbeJob");
            // Every operation with that name must declare at least one fault contract.
            Assert.All(contract.Operations.Where(o => o.Name == "ScheduleVMwareProbeJob"), o => Assert.NotEmpty(o.Faults));
        }

        [Fact]
        public void FailedCallIsHandedToTheHandlerAndRethrown()
        {
            // A proxy without a target: the interceptor handles all calls, so no running service
            // is needed.
            var channel = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IVirtualizationBusinessLayer>(new FailingChannel());
            Exception handled = null;
            var proxy = new VirtualizationBusinessLayerProxy(channel, ex => handled = ex, "127.0.0.1", "17777", null, false);

            int rows;
            var thrown = Assert.Throws<FaultException>(() => proxy.GetVMwareCredentials("Name", true, 0, 10, out rows));

            // Same instance: the proxy passes the exception to the handler and then rethrows it
            // unwrapped.
            Assert.Same(thrown, handled);
        }
    }
}
