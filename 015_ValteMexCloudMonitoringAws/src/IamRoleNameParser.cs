/*
 * Reduces an instance profile ARN to the text after its last slash, and returns null when there is
 * no profile or the ARN is blank.
 */
using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class IamRoleNameParser : IIamRoleNameParser
    {
        public string GetIamRoleName(IamInstanceProfile iamInstanceProfile)
        {
            if (iamInstanceProfile == null)
            {
                return null;
            }

            string iamInstanceProfileArn = iamInstanceProfile.Arn;

            if (string.IsNullOrWhiteSpace(iamInstanceProfileArn))
            {
                return null;
            }

            // For example "a/b/web" yields "web"; an ARN with no slash is returned whole.
            int indexOfLastSlash = iamInstanceProfileArn.LastIndexOf('/');
            string name = (indexOfLastSlash == -1) ? iamInstanceProfileArn : iamInstanceProfileArn.Substring(indexOfLastSlash + 1);

            return name;
        }
    }
}
