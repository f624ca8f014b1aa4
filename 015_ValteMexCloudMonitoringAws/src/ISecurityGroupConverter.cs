/*
 * Maps SDK security group identifiers to AwsGroupIdentifier objects holding name and id.
 */
using System.Collections.Generic;

using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal interface ISecurityGroupConverter
    {
        IEnumerable<AwsGroupIdentifier> ConvertSecurityGroups(IEnumerable<GroupIdentifier> securityGroups);
    }
}
