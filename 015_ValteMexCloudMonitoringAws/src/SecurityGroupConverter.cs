/*
 * Maps SDK security group identifiers to AwsGroupIdentifier records by copying name and id; a null
 * input gives an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;

using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class SecurityGroupConverter : ISecurityGroupConverter
    {
        public IEnumerable<AwsGroupIdentifier> ConvertSecurityGroups(IEnumerable<GroupIdentifier> securityGroups)
        {
            if (securityGroups == null)
            {
                return Enumerable.Empty<AwsGroupIdentifier>();
            }

            // The projection is deferred, so the caller's sequence is read only when the result is
            // enumerated, and each element maps to exactly one record.
            return securityGroups.Select(ConvertSecurityGroup);
        }

        private static AwsGroupIdentifier ConvertSecurityGroup(GroupIdentifier groupIdentifier)
        {
            return new AwsGroupIdentifier
            {
                GroupName = groupIdentifier.GroupName,
                GroupId = groupIdentifier.GroupId
            };
        }
    }
}
