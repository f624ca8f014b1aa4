/*
 * Builds a WPF FlowDocument that shows a customer issue. Convert adds a bold-headed title
 * paragraph, then AddIssueBody appends the discovery time, resolution and description paragraphs
 * in that order. All body text passes through AddParagraphTextWithHyperlinks. It uses the one
 * shared link regex to split the text and turn URL-like pieces into clickable hyperlinks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using ValteMex.Diagnostics.Model;
using ValteMex.Diagnostics.ViewModel;
using Outcome = ValteMex.Diagnostics.ViewModel.Outcome;

namespace ValteMex.Diagnostics.View
{
	public class NodeToFlowDocumentConverter : IValueConverter
	{
		/// <summary>
		/// Compiled once and shared by every call; both the split and the per-piece test use this
		/// instance.
		/// </summary>
		private static readonly Regex matchLinks = CreateLinkMatcher();

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			FlowDocument doc = new FlowDocument();

			// Any other value, null included, yields an empty document rather than an error.
			CustomerIssueModel issueModel = value as CustomerIssueModel;
			if (issueModel != null)
			{
				AddNonEmptyParagraph(doc, Outcome.TitleHeader, issueModel.Name);
				AddIssueBody(issueModel, doc);
			}

			return doc;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return new NotImplementedException();
		}

		private static void AddIssueBody(CustomerIssueModel issueModel, FlowDocument doc)
		{
			if (issueModel.HasDate)
			{
				AddNonEmptyParagraph(doc, Outcome.DiscoveredHeader, issueModel.FinishTime.ToString(CultureInfo.CurrentCulture));
			}

			if (issueModel.HasResolution)
			{
				// This paragraph is added whenever HasResolution is set, so it holds only its
				// header if there is neither resolution text nor a knowledge-base link.
				Paragraph paragraph = new Paragraph();
				paragraph.Inlines.Add(new Run($"{Outcome.ResolutionHeader}: ") {FontWeight = FontWeights.DemiBold});
				if (issueModel.IsResolution)
				{
					// The trailing space keeps the resolution text apart from the knowledge-base
					// prefix run that may follow it.
					AddParagraphTextWithHyperlinks(issueModel.Resolution + " ", paragraph);
				}

				if (issueModel.HasKnowledgeBaseLink)
				{
					paragraph.Inlines.Add(new Run(Outcome.SeeKbTextPrefix));
					// This link runs the model's command instead of navigating to a URI, and
					// setting TextDecorations to null removes the default underline.
					Hyperlink knowledgeBaseLink = new Hyperlink(new Run(issueModel.KnowledgeBaseId)) {Command = issueModel.GoToKBCommand, Foreground = new SolidColorBrush(Color.FromRgb(46, 150, 185)), TextDecorations = null, IsEnabled = true};
					paragraph.Inlines.Add(knowledgeBaseLink);
					paragraph.Inlines.Add(new Run(Outcome.SeeKbTextSuffix));
				}

				doc.Blocks.Add(paragraph);
			}

			AddNonEmptyParagraph(doc, Outcome.DescriptionHeader, issueModel.Description);
		}

		private static void AddNonEmptyParagraph(FlowDocument doc, string title, string paragraphText)
		{
			// Only null or empty text is skipped; whitespace-only text still produces a headed
			// paragraph.
			if (string.IsNullOrEmpty(paragraphText))
				return;

			var paragraph = new Paragraph();
			paragraph.Inlines.Add(new Run($"{title}: ") {FontWeight = FontWeights.DemiBold});
			AddParagraphTextWithHyperlinks(paragraphText, paragraph);

			doc.Blocks.Add(paragraph);
		}

		private static void AddParagraphTextWithHyperlinks(string paragraphText, Paragraph paragraph)
		{
			if (matchLinks.IsMatch(paragraphText))
			{
				// Split returns the text between matches together with the text captured by the
				// pattern's groups. Each piece is tested again on its own, so only pieces that
				// still match become links.
				var parts = matchLinks.Split(paragraphText).Select(CreateTextOrHyperlink);
				paragraph.Inlines.AddRange(parts);
			}
			else
			{
				paragraph.Inlines.Add(new Run(paragraphText));
			}
		}

		private static Inline CreateTextOrHyperlink(string textPart)
		{
			if (!matchLinks.IsMatch(textPart))
				return new Run(textPart);

			Uri uri;
			if (!Uri.TryCreate(textPart, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + textPart, UriKind.Absolute, out uri))
				return new Run(textPart);

			Hyperlink link = new Hyperlink(new Run(textPart)) {NavigateUri = uri};
			HyperlinkExtensions.SetNavigable(link, true);
			return link;
		}

		private static Regex CreateLinkMatcher()
		{
			// Matches, case-insensitively, text that starts with a scheme, with www, or with a
			// dotted name followed by a slash, and stops before trailing punctuation.
			const string urlRegex = @"(?i)\b((?:[a-z][\w-]+:(?:/{1,3}|[a-z0-9%])|www\d{0,3}[.]|[a-z0-9.\-]+[.][a-z]{2,4}/)(?:[^\s()<>]+|\(([^\s()<>]+|(\([^\s()<>]+\)))*\))+(?:\(([^\s()<>]+|(\([^\s()<>]+\)))*\)|[^\s`!()\[\]{};:'"".,<>?«»“”‘’]))";
			return new Regex(urlRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
		}
	}
}
