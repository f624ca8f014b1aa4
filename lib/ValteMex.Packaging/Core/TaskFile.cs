using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// A list of tasks kept in an XML file; no file is an empty list.
    /// </summary>
    public class TaskFile
    {
        private readonly string path;

        public TaskFile(string path)
        {
            this.path = path;
        }

        public List<T> Load<T>()
        {
            if (!File.Exists(path))
            {
                return new List<T>();
            }

            using (var stream = File.OpenRead(path))
            {
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
            }
        }

        /// <summary>
        /// An empty list removes the file.
        /// </summary>
        public void Save<T>(List<T> tasks)
        {
            if (tasks.Count == 0)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(List<T>)).Serialize(stream, tasks);
            }
        }
    }
}
