/*
 * A licence reduced to one flag: whether it is an evaluation.
 */
namespace ValteMex.Orion.Core.Common.Models
{
    internal class LicenseInfoModel
    {
        public bool IsEvaluation { get; set; }
    }
}
