/*
 * Extracts a role name from an instance's IAM instance profile.
 */
using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal interface IIamRoleNameParser
    {
        string GetIamRoleName(IamInstanceProfile iamInstanceProfile);
    }
}
