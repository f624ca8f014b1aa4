using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ValteMex.Logging;

namespace ValteMex.Diagnostics.Model
{
    /// <summary>
    /// The tasks of one settings file. The root element's Description names the group, each child
    /// element is one task; a task's Categories attribute lists its categories separated by commas
    /// and IsFinal="true" makes it run after the others. A task that can't be created is logged and
    /// left out.
    /// </summary>
    internal class TaskGroup : ITaskGroup
    {
        private static readonly Log log = new Log();

        public TaskGroup(FileInfo settingsFile)
        {
            Tasks = new List<ITask>();

            XDocument document = XDocument.Load(settingsFile.FullName, LoadOptions.SetLineInfo);
            XAttribute description = document.Root.Attribute("Description");
            Description = description != null ? description.Value : Path.GetFileNameWithoutExtension(settingsFile.Name);

            foreach (XElement element in document.Root.Elements())
            {
                int lineNumber = ((IXmlLineInfo)element).LineNumber;
                try
                {
                    Task task = TaskFactory.CreateTask(settingsFile, element);
                    if (task == null)
                        continue;

                    task.DiagnosticsFileInfo = settingsFile;
                    task.LineNumber = lineNumber;
                    task.RootDirectory = settingsFile.Directory;
                    task.IsFinal = (string)element.Attribute("IsFinal") == "true";

                    XAttribute categories = element.Attribute("Categories");
                    if (categories != null)
                    {
                        foreach (var category in categories.Value.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0))
                            task.Categories.Add(category);
                    }

                    Tasks.Add(task);
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Unable to create task {0} from {1} (line {2})", element.Name.LocalName, settingsFile.FullName, lineNumber), ex);
                }
            }
        }

        public string Description { get; private set; }

        public List<ITask> Tasks { get; private set; }
    }
}
