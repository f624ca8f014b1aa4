/*
 * Simple name and URL pair with a parameterless constructor; ToString renders both values behind a
 * type tag.
 */
using System;

namespace ValteMex.VIM.Common
{
    public class DatastoreUrl
    {
        public DatastoreUrl() { }

        public DatastoreUrl(string name, string url)
        {
            Name = name;
            Url = url;
        }

        public string Name { get; set; }
        public string Url { get; set; }

        public override String ToString()
        {
            return $"[DatastoreUrl] Name: {Name}, URL: {Url}";
        }
    }
}
