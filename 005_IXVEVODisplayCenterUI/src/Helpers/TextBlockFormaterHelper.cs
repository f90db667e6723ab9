/*
 * Turns a string with lightweight tags into WPF inlines on a TextBlock through the FormattedText
 * attached property. Setting the property fires FormattedTextChanged, which calls Traverse.
 * Traverse asks SplitIntoSections to cut the string into plain-text pieces and whole tagged spans,
 * using GetTokenInfo to find each span's bounds. It then recurses into tagged spans to build Bold,
 * Italic, Underline, LineBreak, Run or Hyperlink elements. Link inlines are wired to one of two
 * static handlers: one passes the URI to the Windows launcher, and the other sends a tab-switch
 * message over the default weak-reference messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Navigation;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    public static class TextBlockFormaterHelper
    {
        /// <summary>
        /// Fetched again from App.ServiceProvider on every property change, and used only by the
        /// catch block in FormattedTextChanged.
        /// </summary>
        private static ILogger _logger;

        /// <summary>
        /// Gets the value of the FormattedText property for a specified object.
        /// </summary>
        public static string GetFormattedText(DependencyObject obj)
        {
            return (string)obj.GetValue(FormattedTextProperty);
        }

        /// <summary>
        /// Assigning a new string triggers FormattedTextChanged. WPF raises no callback when the
        /// same value is set again, and the default value is an empty string.
        /// </summary>
        public static void SetFormattedText(DependencyObject obj, string value)
        {
            obj.SetValue(FormattedTextProperty, value);
        }

        /// <summary>
        /// Builds one inline for a string. Null or empty input gives zero sections and so an empty
        /// Span. One section becomes either a single element chosen by its tag or plain text.
        /// Several sections become a Span holding one recursively built inline per section.
        /// </summary>
        private static Inline Traverse(string value)
        {
            string[] sections = SplitIntoSections(value);

            if (sections.Length.Equals(1))
            {
                // Succeeds here only when the section starts with a tag and ends at its matching
                // end tag, because SplitIntoSections has already cut off the surrounding text. The
                // end tag is one character longer than the opening tag. For "<Bold>hi</Bold>"
                // (length 15, token 6) the inner text is Substring(6, 15 - 1 - 12) = "hi". A
                // self-closing tag spans exactly its own length, so its text is null.
                if (GetTokenInfo(sections[0], out string token, out int startIndex, out int endIndex))
                {
                    // text contained in the matching section. We assume that if the start length is not zero,
                    // then the there's an end token. The end is the length of the section minus the length
                    // of both tags.
                    string text = token.Length.Equals(endIndex - startIndex) ? null : sections[0].Substring (token.Length, sections[0].Length - 1 - (token.Length * 2));

                    // Tag names are matched exactly and case-sensitively. A tag with matching end
                    // tag but no case here falls out of the switch, and the final Run shows its
                    // whole section, tags included, as plain text.
                    switch (token)
                    {
                        case "<Bold>":
                            // The contents are traversed again, so tags can nest inside bold text.
                            return new Bold(Traverse(text));

                        case "<LINK>":   
                            // Expects text shaped as {uri}label with the brace at index 0. For
                            // "{uri}Go", FirstIndex is 0 and LastIndex is 4, so the link is
                            // Substring(1, 3) = "uri" and the label is "Go". The label is added as
                            // plain text and is not parsed further.
                            int FirstIndex = text.IndexOf("{");
                            int LastIndex = text.IndexOf("}");

                            string Link = text.Substring(FirstIndex + 1, LastIndex - 1);
                            string Fragment = text.Substring(LastIndex + 1);

                            Hyperlink textBox = new Hyperlink();
                            // The string must be an absolute URI. A relative one throws, and that
                            // exception is caught and logged in FormattedTextChanged, so nothing
                            // is added for that change.
                            textBox.NavigateUri = new Uri(Link);
                            textBox.TextDecorations = null;
                            textBox.RequestNavigate += Hyperlink_RequestNavigate;
                            textBox.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#007DD6");
                            
                            textBox.Inlines.Add(Fragment);
                            return textBox;

                        // The self-closing tag has null text, which is replaced by a bullet
                        // character and shown bold.
                        case "<Bullet/>":
                            text = "•";
                            return new Bold(Traverse(text));

                        case "<Regular>":
                            //For regular messages in role dialog                           
                            Run run = new Run(text.Substring(0));
                            // The font comes from the application's pack resources. The text stays
                            // a single Run, so tags inside it are not parsed.
                            var fontFamily = new FontFamily(new Uri("pack://application:,,,"), "./Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            run.FontFamily = fontFamily;
                            return run;

                        // Builds the same kind of external link as the <LINK> case, with identical
                        // brace parsing and colour.
                        case "<A>":   
                            int FirstIndex1 = text.IndexOf("{");
                            int LastIndex1 = text.IndexOf("}");

                            string Link1 = text.Substring(FirstIndex1 + 1, LastIndex1 - 1);
                            string Fragment1 = text.Substring(LastIndex1 + 1);

                            Hyperlink textBox1 = new Hyperlink();
                            textBox1.NavigateUri = new Uri(Link1);
                            textBox1.TextDecorations = null;
                            textBox1.RequestNavigate += Hyperlink_RequestNavigate;
                            textBox1.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#007DD6");
                           
                            textBox1.Inlines.Add(Fragment1);
                            return textBox1;

                        case "<B>":
                            // Parsed like the <LINK> case, but the URI only has to be valid.
                            // Feature_RequestNavigate ignores it and always requests the display
                            // tab.
                            int firstIndex = text.IndexOf("{");
                            int lastIndex = text.IndexOf("}");

                            string featureNavigationText = text.Substring(firstIndex + 1, lastIndex - 1);
                            string navigatedContinuingText = text.Substring(lastIndex + 1);

                            Hyperlink featureInternalLink = new Hyperlink();
                            featureInternalLink.NavigateUri = new Uri(featureNavigationText);
                            featureInternalLink.RequestNavigate += Feature_RequestNavigate;
                            // The style is a dynamic resource reference, so it follows whichever
                            // theme dictionary ThemeChanger has merged.
                            featureInternalLink.SetResourceReference(FrameworkContentElement.StyleProperty, "HyperLinkStyle");
                            featureInternalLink.FontSize = 14;

                            featureInternalLink.Inlines.Add(navigatedContinuingText);
                            return featureInternalLink;

                        case "<C>":
                            int firstIndexnew = text.IndexOf("{");
                            int lastIndexnew = text.IndexOf("}");

                            string featureLink = text.Substring(firstIndexnew + 1, lastIndexnew - 1);
                            string featureFragment = text.Substring(lastIndexnew + 1);

                            Hyperlink rollbackInternal = new Hyperlink();
                            rollbackInternal.NavigateUri = new Uri(featureLink);
                            rollbackInternal.TextDecorations = null;
                            rollbackInternal.RequestNavigate += Hyperlink_RequestNavigate;

                            // ApplicationSetter.IsLightTheme is read once, when the inline is
                            // built. A later theme change does not recolour an existing link.
                            var rollback = (ApplicationSetter.IsLightTheme) ? 
                                (SolidColorBrush)new BrushConverter().ConvertFrom("#0171AD"): 
                                (SolidColorBrush)new BrushConverter().ConvertFrom("#99EBFF");

                            rollbackInternal.Foreground = (SolidColorBrush)rollback;

                            // Adding hyperlink text to the hyperlink
                            rollbackInternal.Inlines.Add(featureFragment);

                            return rollbackInternal;
                        case "<Italic>":
                            return new Italic(Traverse(text));

                        case "<Underline>":   
                            return new Underline(Traverse(text));

                        case "<LineBreak/>":
                            return new LineBreak();

                        case "<SemiBold>":
                            var semiBold = new Bold();
                            // OpenType weight 500 lies between Normal (400) and SemiBold (600).
                            // The inner text is added as plain text, so nested tags are not
                            // parsed.
                            semiBold.FontWeight = FontWeight.FromOpenTypeWeight(500);
                            string runText = text.Substring(0);
                            semiBold.Inlines.Add(runText);                    
                            return semiBold;
                    }
                }

                // Reached for plain text, for text whose tag has no matching end tag, and for tags
                // that no case handles.
                return new Run(sections[0]);
            }

            Span span = new Span();
            foreach (string section in sections)
            {
                span.Inlines.Add(Traverse(section));
            }

            return span;
        }
        private static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the URI to the Windows Runtime launcher. The returned operation is discarded
            // without being awaited.
            _ = Windows.System.Launcher.LaunchUriAsync(e.Uri);
            
        }

        private static void Feature_RequestNavigate(Object sender, RequestNavigateEventArgs e)
        {
            // Stops the routed navigation event from travelling further up the element tree.
            e.Handled = true;

            // Recipients registered on the default messenger for PanelSwitchMessageModel receive a
            // request for the display tab. The link's URI plays no part.
            WeakReferenceMessenger.Default.Send<IXVEVO.DisplayCenter.UI.Helpers.PanelSwitchMessageModel>(new()
            {

                Targettab = IXVEVO.DisplayCenter.Enums.MenuTab.Display

            });
        }

        /// <summary>
        /// Get the string token between &lt; &gt;, to denote the token itself, and other values.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="token">The token that for formatting that is between &lt; &gt;.</param>
        /// <param name="startIndex">The index of the opening &lt; for the token.</param>
        /// <param name="endIndex">The end index of the token.</param>
        /// <returns>True if a token is found, false otherwise.</returns>
        private static bool GetTokenInfo(string value, out string token, out int startIndex, out int endIndex)
        {
            token = null;
            endIndex = -1;

            // Only the first '<' and the first '>' in the value are used, so the token is the
            // first tag that appears.
            startIndex = value.IndexOf("<");
            int caratIndex = value.IndexOf(">");

            if (startIndex < 0)
                return false;

            if (caratIndex < 0)
                return false;

            token = value.Substring(startIndex, caratIndex - startIndex + 1);

            // If it's an simple token like <LineBreak />, then set the end index and move on.
            if (token.EndsWith("/>"))
            {
                // Self-closing tags need no end tag, so the span ends right after the tag.
                endIndex = startIndex + token.Length;
                return true;
            }

            // create the ending token, i.e. </Bold>
            string endToken = token.Insert(1, "/");

            // keep track of nested matching tokens (i.e <Bold><Bold>text</Bold></Bold>)
            int subIndices = 0;

            int nextTokenIndex = -1;
            int nextEndTokenIndex = -1;

            // Searching starts at the beginning of the value. Because the first '<' is at
            // startIndex, the first match of the token is the opening tag itself.
            int searchStart = 0;

            // Each pass moves past whichever comes first: another opening tag (depth up) or an end
            // tag (depth down). It stops when the depth is back to zero. For "<Bold>a</Bold>", the
            // opening tag at 0 gives depth 1 and searchStart 6. The end tag at 7 gives depth 0 and
            // searchStart 14, which becomes endIndex.
            do
            {
                nextTokenIndex = value.IndexOf(token, searchStart);
                nextEndTokenIndex = value.IndexOf(endToken, searchStart);

                // A missing end tag makes nextEndTokenIndex -1, so neither this branch nor the
                // next matches and the method returns false.
                if (nextTokenIndex >= 0 && nextTokenIndex < nextEndTokenIndex)
                {
                    ++subIndices;
                    searchStart = nextTokenIndex + token.Length;
                }
                else if (nextEndTokenIndex >= 0 && subIndices > 0)
                {
                    
                    --subIndices;
                    searchStart = nextEndTokenIndex + endToken.Length;
                }
                else
                {
                    // either the end token is missing, or we're searching a child tag
                    // so the matching end token is missing
                    return false;
                }
            }
            while (subIndices > 0);

            // we have the matching end token index
            endIndex = searchStart;

            return true;
        }

        /// <summary>
        /// Separates the value into multiple sections, splitting text from tokens.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string[] SplitIntoSections(string value)
        {
            // Walks the string from left to right. Each pass cuts off any plain text before the
            // next complete tagged span plus the span itself. When no complete span remains, the
            // rest is taken as plain text. For "x<Bold>y</Bold>z" the sections are "x",
            // "<Bold>y</Bold>" and "z". Null or empty input returns an empty array.
            List<string> sections = new List<string>();

            while (!String.IsNullOrEmpty(value))
            {
                // look for the next formatting token
                string token;
                int tokenStartIndex, tokenEndIndex;

                if (GetTokenInfo(value, out token, out tokenStartIndex, out tokenEndIndex))
                {
                    // if we are not at the first point (i.e. the begining), add the non-formatted text
                    // as its own section
                    if (tokenStartIndex > 0)
                    {
                        sections.Add(value.Substring(0, tokenStartIndex));
                    }

                    // add the matching tokenized string as its own section
                    sections.Add(value.Substring(tokenStartIndex, tokenEndIndex - tokenStartIndex));

                    // start processing text after the end token
                    value = value.Substring(tokenEndIndex);
                }
                else
                {
                    // didn't find any tokenized sections, so assume the entire text is 
                    // plain text and add it as its own section
                    sections.Add(value);
                    value = null;
                }
            }

            return sections.ToArray();
        }

        /// <summary>
        /// Handle the FormattedText Dependency Property Changes.
        /// </summary>
        private static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Any exception while parsing or building inlines is logged, and the TextBlock keeps
            // only the inlines it already had.
            try
            {          
                _logger=App.ServiceProvider.GetService<ILogger>();

                string value = e.NewValue as string;
                // Only TextBlock targets are rendered. On any other element the value is stored
                // but nothing is shown.
                var element = sender as System.Windows.Controls.TextBlock;

                if (element is not null)
                {
                    // The new inline is appended after any existing ones. Nothing is cleared
                    // first, so each change adds the new content after the old.
                    element.Inlines.Add(Traverse(value));
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        ///     The FormattedText Dependency Property instance.
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached("FormattedText", typeof(string), typeof(TextBlockFormaterHelper), new UIPropertyMetadata("", FormattedTextChanged));
    }
}
