/*
 * Disposable client that lists instances and IP addresses, and starts, stops, reboots or
 * terminates instances by id, each action returning a list of state changes.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAwsVirtualMachinesClient : IDisposable
    {
        IList<AwsVirtualMachine> DescribeInstances();

        IList<AwsIpAddress> DescribeAddresses();

        IList<AwsInstanceStateChange> StartInstances(List<string> instanceIds);

        IList<AwsInstanceStateChange> StopInstances(List<string> instanceIds, bool force);

        IList<AwsInstanceStateChange> RebootInstances(List<string> instanceIds);

        IList<AwsInstanceStateChange> TerminateInstances(List<string> instanceIds);
    }
}
