using System;
using System.Windows;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing the window cancels a running collection and releases the engine.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            var collector = DataContext as IDisposable;
            if (collector != null)
                collector.Dispose();

            base.OnClosed(e);
        }
    }
}
