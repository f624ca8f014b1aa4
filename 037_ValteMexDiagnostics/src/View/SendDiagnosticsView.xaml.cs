using System.Windows;
using System.Windows.Controls;
using ValteMex.Diagnostics.Common;
using ValteMex.Diagnostics.Model;
using ValteMex.Diagnostics.ViewModel;

namespace ValteMex.Diagnostics.View
{
	/// <summary>
	/// Interaction logic for SendDiagnosticsView.xaml
	/// </summary>
	public partial class SendDiagnosticsView : Window
	{
		public SendDiagnosticsView(string initialPath)
		{
			InitializeComponent();
			DataContext = new ValteMex.Diagnostics.ViewModel.SendDiagnostics(initialPath, null);
		}

		public SendDiagnosticsView()
			: this(string.Empty)
		{ }


		/// <summary>
		/// Centres this window over the main window; it runs on Loaded because ActualWidth and
		/// ActualHeight are zero before layout.
		/// </summary>
		private void SendDiagnosticsView_OnLoaded(object sender, RoutedEventArgs e)
		{
			var owner = Application.Current;
			var saveDiagnosticsView = owner.MainWindow;
			Left = saveDiagnosticsView.Left + (saveDiagnosticsView.Width - ActualWidth) / 2;
			Top = saveDiagnosticsView.Top + (saveDiagnosticsView.Height - ActualHeight) / 2;
		}

		/// <summary>
		/// Pushes the text boxes into their bindings on click so validation runs even if the user
		/// never left a field, then runs the send command with the pushed values.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			UserNameTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			UserEmailAddressTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			var validator = new Validation.EmailAddressValidator();
			// The confirmation is only validated once the primary address is valid, so a bad
			// primary address doesn't also flag the confirmation.
			if (validator.Validate(UserEmailAddressTextBox.GetBindingExpression(TextBox.TextProperty), null) == ValidationResult.ValidResult)
				ConfirmEmailAddressTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			NetSuiteCaseIdTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			var sendCommand = ((ValteMex.Diagnostics.ViewModel.SendDiagnostics)DataContext).SendCommand;
			if (sendCommand.CanExecute(null))
				sendCommand.Execute(null);
		}
	}
}
