using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Copies crash dumps and Windows Error Reporting reports: the user's CrashDumps folder and the
    /// machine's report archive and queue, besides the task's own Path.
    /// </summary>
    class CrashReportsTask : FileCopyTask
    {
        public CrashReportsTask(XmlNode node)
            : base(node)
        {
        }

        protected override IEnumerable<string> GetFolders()
        {
            string wer = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Microsoft", "Windows", "WER");
            var folders = new List<string>(base.GetFolders())
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CrashDumps"),
                Path.Combine(wer, "ReportArchive"),
                Path.Combine(wer, "ReportQueue")
            };
            return folders;
        }
    }
}
