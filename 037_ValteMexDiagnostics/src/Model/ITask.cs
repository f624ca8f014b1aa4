/*
 * Contract for one diagnostics collection task that writes into a zip stream, with a description,
 * categories, and run, final and hidden flags.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics.Model
{
    interface ITask
    {
        string Description { get; }

        IList<string> Categories { get; }

        bool ShouldExecute { get; set; }

        bool IsFinal { get; }

        bool IsHidden { get; }

        /// <summary>
        /// dupWatcher is passed through to the archiving code along with the stream.
        /// </summary>
        void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher);
    }
}
