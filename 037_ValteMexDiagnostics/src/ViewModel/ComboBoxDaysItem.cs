/*
 * Pairs a day count with the text shown for it as one combo box entry.
 */
namespace ValteMex.Diagnostics.ViewModel
{
	internal class ComboBoxDaysItem
	{
		public ComboBoxDaysItem(int days, string text)
		{
			Days = days;
			Text = text;
		}

		public string Text { get; private set; }

		public int Days { get; private set; }
	}
}
