/*
 * Holds the fields of one DiagnosticNode as read-only properties and derives display flags from
 * them, so a view can choose which parts to show and can open the matching knowledge-base article.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using ValteMex.Diagnostics.ViewModel;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;

namespace ValteMex.Diagnostics.Model
{
    /// <summary>
    /// One known issue found in the diagnostics, as the outcome page shows it.
    /// </summary>
    internal class CustomerIssueModel
    {
        private const string KnowledgeBaseUriFormat = "https://support.vendor.example/kb/{0}";

        /// <summary>
        /// Every value is taken once, here; later changes to the node are not seen.
        /// </summary>
        public CustomerIssueModel(DiagnosticNode node)
        {
            Name = node.DisplayName;
            Description = node.Description;
            Resolution = node.Resolution;
            KnowledgeBaseId = node.KbId;
            SuiteName = node.SuiteName;
            FinishTime = node.FinishTime;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Resolution { get; private set; }

        public string KnowledgeBaseId { get; private set; }

        public string SuiteName { get; private set; }

        public DateTime FinishTime { get; private set; }

        public bool HasDate
        {
            // A FinishTime equal to default(DateTime), that is DateTime.MinValue, counts as no
            // date.
            get { return FinishTime != default(DateTime); }
        }

        public bool IsResolution
        {
            get { return !string.IsNullOrEmpty(Resolution); }
        }

        public bool HasKnowledgeBaseLink
        {
            get { return !string.IsNullOrEmpty(KnowledgeBaseId); }
        }

        public bool HasResolution
        {
            // True when there is resolution text, a knowledge-base id, or both.
            get { return IsResolution || HasKnowledgeBaseLink; }
        }

        public ICommand GoToKBCommand
        {
            // Each read builds a new RelayCommand; on execute, the id is escaped with
            // Uri.EscapeDataString, put into KnowledgeBaseUriFormat, and the result is handed to
            // Process.Start.
            get { return new RelayCommand(() => Process.Start(new ProcessStartInfo(string.Format(KnowledgeBaseUriFormat, Uri.EscapeDataString(KnowledgeBaseId))))); }
        }
    }
}
