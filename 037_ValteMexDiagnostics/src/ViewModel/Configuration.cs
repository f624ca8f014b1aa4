/*
 * Page model that reads and writes the shared DiagnosticsCollector directly. File name, log age,
 * comments and attachments are stored on the collector, not here, and the start commands call its
 * collection methods. The constructor swaps the collector's attachment list for an observable
 * copy, so adds and removes made on this page reach the collector.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Win32;
using ValteMex.Diagnostics.Model;
using ValteMex.Diagnostics.Strings;

namespace ValteMex.Diagnostics.ViewModel
{
    /// <summary>
    /// First page: the task groups to choose from, the zip file, the log age, comments and
    /// attachments, and the commands that start the collection.
    /// </summary>
    internal class Configuration : ViewModelBase
    {
        private readonly DiagnosticsCollector _godViewModel;
        private readonly ObservableCollection<string> _attachments;

        public Configuration(DiagnosticsCollector godViewModel)
        {
            _godViewModel = godViewModel;
            // Copies the existing attachments, or starts empty when the collector has none, into a
            // list the view can track.
            _attachments = new ObservableCollection<string>(_godViewModel.Attachments ?? new List<string>());
            // Writing the copy back makes the collector and this page share one list instance.
            _godViewModel.Attachments = _attachments;

            // Offers 1, 3, 5, 7, 14 and 30 days, each labelled from a format string, followed by 0
            // for the all-days entry.
            DaysItems = new[] { 1, 3, 5, 7, 14, 30 }
                .Select(d => new ComboBoxDaysItem(d, string.Format(Resources.Diagnostics_Configuration_Days_Item, d)))
                .Concat(new[] { new ComboBoxDaysItem(0, Resources.Diagnostics_Configuration_All_Days_Item) })
                .ToList();
        }

        public string Caption
        {
            get { return Resources.Diagnostics_Configuration_Caption; }
        }

        public string FileCaption
        {
            get { return Resources.Diagnostics_Configuration_File_Caption; }
        }

        public string DaysCaption
        {
            get { return Resources.Diagnostics_Configuration_Days_Caption; }
        }

        public string CommentsCaption
        {
            get { return Resources.Diagnostics_Configuration_Comments_Caption; }
        }

        public string AttachmentsCaption
        {
            get { return Resources.Diagnostics_Configuration_Attachments_Caption; }
        }

        public string StartCaption
        {
            get { return Resources.Diagnostics_Configuration_Start_Button; }
        }

        public string RunActiveDiagnosticsCaption
        {
            get { return Resources.Diagnostics_Configuration_Run_Active_Diagnostics_Button; }
        }

        /// <summary>
        /// Hidden tasks are run but not offered for choice.
        /// </summary>
        public IList<ITaskGroup> Groups
        {
            // Builds a new list on each read; a group drops out when none of its tasks is visible,
            // which includes a group with no tasks.
            get { return _godViewModel.Groups.Where(g => g.Tasks.Any(t => !t.IsHidden)).ToList(); }
        }

        public IList<ComboBoxDaysItem> DaysItems { get; private set; }

        public ComboBoxDaysItem SelectedDaysItem
        {
            // Matches by day count, so a MaxLogDays outside the listed values (say 10) yields null
            // and no item shows as selected.
            get { return DaysItems.FirstOrDefault(d => d.Days == _godViewModel.MaxLogDays); }
            set
            {
                _godViewModel.MaxLogDays = value.Days;
                OnPropertyChanged("SelectedDaysItem");
            }
        }

        public string FileName
        {
            get { return _godViewModel.FileName; }
            set
            {
                _godViewModel.FileName = value;
                OnPropertyChanged("FileName");
            }
        }

        public string Comments
        {
            get { return _godViewModel.Comments; }
            // Writes through without raising PropertyChanged.
            set { _godViewModel.Comments = value; }
        }

        public IList<string> Attachments
        {
            get { return _attachments; }
        }

        public ICommand BrowseCommand
        {
            get
            {
                // Each read of a command property returns a new RelayCommand with no CanExecute
                // check.
                return new RelayCommand(() =>
                {
                    var dialog = new SaveFileDialog { FileName = FileName, DefaultExt = ".zip", Filter = "Zip (*.zip)|*.zip" };
                    // ShowDialog returns a nullable bool; only true replaces the name, and it goes
                    // through FileName so the view is notified.
                    if (dialog.ShowDialog() == true)
                        FileName = dialog.FileName;
                });
            }
        }

        public ICommand AddAttachmentsCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    var dialog = new OpenFileDialog { Multiselect = true };
                    if (dialog.ShowDialog() == true)
                    {
                        // Every selected path is appended as is, so picking a file already listed
                        // adds it again.
                        foreach (var file in dialog.FileNames)
                            _attachments.Add(file);
                    }
                });
            }
        }

        public ICommand RemoveAttachmentCommand
        {
            // The command parameter is the attachment path; Remove drops its first occurrence.
            get { return new RelayCommand(attachment => _attachments.Remove(attachment as string)); }
        }

        public ICommand StartCommand
        {
            get { return new RelayCommand(() => _godViewModel.CollectDiagnostics()); }
        }

        public ICommand RunActiveDiagnosticsCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    _godViewModel.RunActiveDiagnostics();
                    _godViewModel.ReloadTasks();
                });
            }
        }
    }
}
