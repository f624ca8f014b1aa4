/*
 * Pairs an OU name string with a flag for including future children.
 */
namespace ValteMex.Orion.Discovery.Contract.Models
{
    public class ActiveDirectoryOuProperty
    {
        public string OuFqdn { get; set; }
        public bool IncludeFutureChild { get; set; }
    }
}
