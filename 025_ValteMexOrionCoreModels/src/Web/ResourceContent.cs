/*
 * Groups the HTML, script and style text of one resource.
 */
namespace ValteMex.Orion.Core.Models.Web
{
    public class ResourceContent
    {
        public string Html { get; set; }
        public string Script { get; set; }
        public string Style { get; set; }
    }
}
