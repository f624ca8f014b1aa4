/*
 * Plain holder for one cloud account's settings: its ID, name and type, its linked credential, and
 * flags for automatic monitoring and for disabling CloudWatch.
 */
namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    public class CloudAccount
    {
        #region Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public int TypeId { get; set; }
        public int CredentialId { get; set; }
        public string CredentialName { get; set; }
        public bool AutoMonitoring { get; set; }
        public bool DisableCloudWatch { get; set; }
        #endregion
    }

}
