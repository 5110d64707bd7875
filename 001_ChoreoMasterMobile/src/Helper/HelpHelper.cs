using ResourceLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace ChoreoMasterMobile.Helper;

/// <summary>
/// Simple class for enabling a context sensitive help system in any WPF application.
/// <para></para>
/// A help box is shown for the element under the mouse. Its content is the HelpContent
/// attached to that element, or to a parent element in the visual tree. If no help content
/// is found, a default message is displayed.
/// <para></para>
/// To suppress the help box for an element and its children, set that element's
/// IgnoreHelpClick property to true.
/// <para></para>
/// Text created with CreateTextBlock can include the following tags:
///     <para>&lt;b&gt;, &lt;bold&gt;            Makes the text bold, until the closing tag.</para>
///     <para>&lt;i&gt;, &lt;italic&gt;          Makes the text italic, until the closing tag.</para>
///     <para>&lt;u&gt;, &lt;underline&gt;       Makes the text underlined, until the closing tag.</para>
///     <para>&lt;linebreak/&gt;, &lt;lb/&gt;    Makes the remaining text go to the next line.</para>
///     <para>&lt;big&gt;                        Makes the text bigger, until the closing tag.</para>
///     <para>&lt;bigbold&gt;                    Makes the text bigger and bold, until the closing tag.</para>
///     <para>&lt;header&gt;                     Makes the text bigger and bold followed by a blank line, until the closing tag.</para>
/// </summary>
internal class HelpHelper {
    /// <summary>
    /// Only one help popup is tracked, so each ShowHelp replaces the previous one and the close
    /// buttons act on this field.
    /// </summary>
    private static Popup popup;
    private static ResourceDictionary resources = new ResourceDictionary();
    /// <summary>
    /// The content is a FrameworkElement, so it can have only one parent at a time; ShowHelp
    /// detaches it before placing it in a new popup.
    /// </summary>
    public static readonly DependencyProperty HelpContentProperty = DependencyProperty.RegisterAttached("HelpContent", typeof(FrameworkElement), typeof(HelpHelper));
    /// <summary>
    /// Nullable so that "not set" (null) can defer to an ancestor, while an explicit false on an
    /// element overrides a true set higher up.
    /// </summary>
    public static readonly DependencyProperty IgnoreHelpClickProperty = DependencyProperty.RegisterAttached("IgnoreHelpClick", typeof(bool?), typeof(HelpHelper));

    static HelpHelper() {
        resources.Source = new Uri("UI\\Resources\\Brushes.xaml", UriKind.Relative);
        resources.Source = new Uri("UI\\Resources\\ButtonsToolbar.xaml", UriKind.Relative);
    }

    public static FrameworkElement GetHelpContent(DependencyObject d) {
        return (FrameworkElement)d.GetValue(HelpContentProperty);
    }

    public static void SetHelpContent(DependencyObject d, FrameworkElement value) {
        d.SetValue(HelpContentProperty, value);
    }

    public static bool? GetIgnoreHelpClick(DependencyObject d) {
        return (bool?)d.GetValue(IgnoreHelpClickProperty);
    }

    public static void SetIgnoreHelpClick(DependencyObject d, bool? value) {
        d.SetValue(IgnoreHelpClickProperty, value);
    }

    /// <summary>
    /// Displays a help box at the mouse position for the element under the mouse. The help
    /// box shows the HelpContent set on that element or one of its parents. If none is set
    /// then a default message will be displayed in the box.
    /// </summary>
    /// <returns>True unless the element ignores help clicks, else False.</returns>
    public static bool ShowHelp() {
        // Closing first keeps at most one help popup open.
        HideHelp();

        // Starts as false so that when nothing suitable is under the mouse the method still
        // returns true.
        bool? ignoreHelpBoxHelpClick = false;
        // If the element under the mouse is not a FrameworkElement, no popup is shown and the
        // method returns true.
        FrameworkElement sender = Mouse.DirectlyOver as FrameworkElement;
        if (sender != null) {
            ignoreHelpBoxHelpClick = FindIgnoreHelpClick(sender);

            // Only display the help box if it wasn't a help box itself... or if the user set it to be
            if (!ignoreHelpBoxHelpClick.HasValue || !ignoreHelpBoxHelpClick.Value) {
                FrameworkElement helpMessage = FindHelpContent(sender);

                // A zero-size thumb serves as the drag handle: the popup's mouse-down is re-raised
                // on it, so dragging anywhere in the popup produces DragDelta.
                Thumb pixel = new Thumb {
                    Width = 0,
                    Height = 0
                };

                StackPanel helpBox = new StackPanel();

                // Add the message box.
                helpBox.Children.Add(pixel);
                // Remove the text from parent (this is needed when the text are reused and the values bound by parameters)
                if (helpMessage != null) {
                    // Content that was shown in an earlier popup is still parented there. For
                    // content with no parent, Parent is null and the extension method does
                    // nothing.
                    helpMessage.Parent.RemoveChild(helpMessage);
                    helpBox.Children.Add(new Border {
                        BorderBrush = (Brush)resources["DarkPastelGrey"],
                        BorderThickness = new Thickness(1),
                        Child = new Border {
                            BorderBrush = Brushes.White,
                            BorderThickness = new Thickness(1),
                            Child = helpMessage,
                        }
                    });
                } else {
                    // Shown when neither the element nor any ancestor has help content; the red
                    // background marks it as the default notice.
                    helpBox.Children.Add(new Border {
                        BorderBrush = (Brush)resources["DarkPastelGrey"],
                        BorderThickness = new Thickness(1),
                        Child = new Border {
                            BorderBrush = Brushes.White,
                            BorderThickness = new Thickness(1),
                            Child = CreateTextBlock(ResourceLibrary.Resources.FürDiesesElementIstMomentanKeineHilfeVerfügbar, true),
                        }
                    });
                }

                // Show popup at position
                popup = new Popup {
                    Placement = PlacementMode.MousePoint,
                    IsOpen = true,
                    StaysOpen = true,
                    Child = helpBox
                };

                // Make move able
                popup.MouseDown += (sender, e) => pixel.RaiseEvent(e);
                // The offsets add up relative to the mouse point where the popup opened.
                pixel.DragDelta += (sender, e) => {
                    popup.HorizontalOffset += e.HorizontalChange;
                    popup.VerticalOffset += e.VerticalChange;
                };
            }
        }

        // False only when an explicit true was found on the element or an ancestor.
        return (!ignoreHelpBoxHelpClick.HasValue || !ignoreHelpBoxHelpClick.Value);
    }

    /// <summary>
    /// Hides the currently displayed help menu.
    /// </summary>
    public static void HideHelp() {
        // The popup is only closed, not cleared, so a later close still has a target.
        if (popup != null)
            popup.IsOpen = false;
    }

    /// <summary>
    /// Recursive function that returns the first IgnoreHelpClick value found starting at the
    /// provided sender, and working through the visual tree. If sender has no value set,
    /// then the parent's value will be used (and so on recusively).
    /// </summary>
    /// <param name="sender">The element to find the IgnoreHelpClick value of.</param>
    /// <returns>The first IgnoreHelpClick value found, else null.</returns>
    private static bool? FindIgnoreHelpClick(DependencyObject sender) {
        if (sender != null) {
            bool? ignoreBoxClick = GetIgnoreHelpClick(sender);
            if (ignoreBoxClick != null)
                return ignoreBoxClick;
            else
                return FindIgnoreHelpClick(VisualTreeHelper.GetParent(sender));
        } else {
            // Reaching the top of the visual tree means no element set a value.
            return null;
        }
    }

    /// <summary>
    /// Recursive function that returns the first HelpContent value found starting at the
    /// provided sender, and working through the visual tree. If sender has no help
    /// content, then the parent's help content will be used (and so on recusively).
    /// </summary>
    /// <param name="sender">The element to find the help content of.</param>
    /// <returns>The first HelpContent found, else null.</returns>
    private static FrameworkElement FindHelpContent(DependencyObject sender) {
        if (sender != null) {
            FrameworkElement helpMessage = GetHelpContent(sender);
            if (helpMessage != null)
                return helpMessage;
            else
                return FindHelpContent(VisualTreeHelper.GetParent(sender));
        } else {
            // Reaching the top of the visual tree means no help content was found.
            return null;
        }
    }

    /// <summary>
    /// Creates a tree of Inline objects using the provided value. The tree will be based on HTML
    /// design and syntax. If the value is null or empty, an empty span is returned.
    /// </summary>
    /// <param name="value">The string to traverse for text formating tags.</param>
    /// <returns>The root of the inline tree.</returns>
    private static Inline Traverse(string value) {
        // At this point we have something that is not tokenizeable into plain text and text with a startag (<*>)
        // and endtag (</*>). The string could look like this "Help text <b>message <u>Click OK to continue</u></b>".
        // We need to go from this string to an inline structure. We do this by breaking the string into sections and
        // base our selves on the characteristics we find per section.

        // We divide the value into sections of smaller strings.
        string[] sections = SplitIntoSections(value);
        // A single section is either one complete tag block or plain text. A null or empty value
        // gives no sections and ends in an empty Span.
        if (sections.Length.Equals(1)) {
            // there is only one section in the array
            string section = sections[0];

            // The current section may contain open and close tags (<b></b> but does not have any inlines inside it).
            // Since this is the case we will now have a look at what tags is define around the inlines in the current section.
            string token;
            int startIndex;
            int endIndex;

            if (GetTokenInfo(section, out token, out startIndex, out endIndex)) {
                int length = token.Length;
                // For "<b>hi</b>" (9 chars, token "<b>") this takes 9 - 1 - 6 = 2 chars from index
                // 3: "hi". Self-closing tags span exactly the token length, so content is null.
                // The substring assumes the section starts with the tag and ends with its close
                // tag.
                string content = length.Equals(endIndex - startIndex)
                    ? null
                    : section.Substring(token.Length, section.Length - 1 - token.Length * 2);

                // Switch on the tags and create inlines corresponding to the tags. Since inlines can be nested, that's what we are doing here.
                // The code is recursive. So in the if statement we call Travers again to create a new child inline. The result is then added
                // to the local inline collection. The collection will be returned to the parent through a Span inline.
                switch (token.ToUpperInvariant()) {
                    case "<B>":
                    case "<BOLD>":
                        return new Bold(Traverse(content));
                    case "<I>":
                    case "<ITALIC>":
                        return new Italic(Traverse(content));
                    case "<U>":
                    case "<UNDERLINE>":
                        return new Underline(Traverse(content));
                    case "<LB/>":
                    case "<LINEBREAK/>":
                        return new LineBreak();
                    case "<BIG>": {
                        var span = new Span(Traverse(content));
                        // The span is not yet in a tree, so FontSize reads the default size. The
                        // +4 is relative to that default rather than to the enclosing text, so
                        // nested big tags do not add up.
                        span.FontSize += 4;
                        return span;
                    }
                    case "<BIGBOLD>": {
                        var innerSpan = new Span(Traverse(content));
                        innerSpan.FontSize += 4;
                        return new Bold(innerSpan);
                    }
                    case "<HEADER>": {
                        var innerSpan = new Span(Traverse(content));
                        innerSpan.FontSize += 4;
                        // Two breaks end the header line and then leave a blank line.
                        innerSpan.Inlines.Add(new LineBreak());
                        innerSpan.Inlines.Add(new LineBreak());
                        return new Bold(innerSpan);
                    }
                    default:
                        // Unknown tags are shown literally, tags included.
                        return new Run(section);
                }
            } else {
                // There was no token in the string (end of that rathers has been reached). Create a new Run with the 
                // current section as text and return that.
                return new Run(section);
            }
        } else {
            // There were more than one section, so create a new span and add all sections as inlines for
            // that span.
            Span span = new Span();

            foreach (string item in sections) {
                span.Inlines.Add(Traverse(item));
            }

            return span;
        }
    }

    /// <summary>
    /// Gets the position of the first token in a string by searching for faststag and endtag. 
    /// Fx for the string "Help text <b>message <u>Click OK to continue</u></b>" would be
    /// startIndex:10, endIndex:52, token:"<b>";
    /// </summary>
    /// <param name="value">The string to parse for tokens</param>
    /// <param name="token">The token found in the string</param>
    /// <param name="startIndex">The index of the starttag</param>
    /// <param name="endIndex">The index of the endtag</param>
    /// <returns>If the parsing ended with valid tag data</returns>
    private static bool GetTokenInfo(string value, out string token, out int startIndex, out int endIndex) {
        token = null;
        endIndex = -1;

        // Get the position of the first following start and closetag in the remaining value
        startIndex = value.IndexOf("<");
        // The search for ">" starts at "<" so that an earlier ">" is not taken as the end of the
        // tag.
        int closeIndex = startIndex < 0 ? -1 : value.IndexOf(">", startIndex);

        if (startIndex < 0) return false;
        if (closeIndex < 0) return false;

        // Get the token as a substring of the starttag and closetag position
        token = value.Substring(startIndex, closeIndex - startIndex + 1);

        // Check if this is an one element token (the tag does not have any data inside it). Then the
        // end token is the last index of the *one element* tag plus the length of the token.
        if (token.EndsWith("/>")) {
            // endIndex is exclusive: the position just past the tag.
            endIndex = startIndex + token.Length;
            return true;
        }

        // The token must have a closetag so we make one by adding "/" as the second character in the token.
        string endToken = token.Insert(1, "/");

        int level = 0;
        int tokenIndex = -1;
        int endTokenIndex = -1;
        int currentIndex = 0;

        // We need to find the corresponding close tag by searching for next occurrence of the starttag and endtag.
        // If this search results in another start tag then the endtag we are searching for is further away. To
        // handle this a level variable is used.
        do {
            // Search for the first occurrence of the starttag and the endtag.
            tokenIndex = value.IndexOf(token, currentIndex);
            endTokenIndex = value.IndexOf(endToken, currentIndex);

            // The first pass always finds the opening tag itself at startIndex, which sets level
            // to 1. Further identical open tags before the next close tag nest deeper.
            if (tokenIndex >= 0 && tokenIndex < endTokenIndex) {
                // This tag had a starttag before a closetag so this is a nested tag. Increment level and continue.
                level++;
                currentIndex = tokenIndex + token.Length;
            }
            else if (endTokenIndex >= 0 && level > 0) {
                // This tag had a closetag before a starttag. So we are at the end of this tag definition. Decrement
                // level to keep track of nested tags.
                level--;
                currentIndex = endTokenIndex + endToken.Length;
            }
            else {
                // No token was found. This means that the value is malformed.
                return false;
            }
        } while (level > 0);

        // Just past the matching close tag. For "Help text <b>message <u>Click OK to
        // continue</u></b>" this gives 52, the full string length.
        endIndex = currentIndex;

        return true;
    }

    /// <summary>
    /// Analyzes the value and define a list of strings from it. The list will contain strings that each
    /// was it's own section defined by tokens, for the nested tokens, the whole string is included.
    /// </summary>
    /// <param name="value">The string to split into sections.</param>
    /// <returns>Strings defining sections in the value given as parameter.</returns>
    private static string[] SplitIntoSections(string value) {
        List<string> items = new List<string>();

        // Null or empty input gives an empty array.
        while (!string.IsNullOrEmpty(value)) {
            string token;
            int startTagIndex;
            int endTagIndex;

            // GetToken gives us the position of the first starttag and closetag. We know there is a
            // token if either of them are greater than 0
            if (GetTokenInfo(value, out token, out startTagIndex, out endTagIndex)) {
                // Add all text before the first starttagIndex (if not 0)
                if (startTagIndex > 0) {
                    // For "Help <b>x</b> end" this yields "Help ", then "<b>x</b>", then " end".
                    items.Add(value.Substring(0, startTagIndex));
                }

                // This add all nested tags
                items.Add(value.Substring(startTagIndex, endTagIndex - startTagIndex));

                // Continues after the complete tag block, including any nested tags.
                value = value.Substring(endTagIndex);
            }
            else {
                // No more tokens. Add the remaining value to items.
                items.Add(value);
                // A malformed or unclosed tag ends the splitting, and the rest is rendered as
                // literal text.
                value = null;
            }
        }

        return items.ToArray();
    }

    public static FrameworkElement CreateTextBlock(string textContent, bool redBackground = false) {
        // Grid context help
        var content = new Grid();
        // 2x2 layout: the icon spans both rows of column 0, the close button is in row 0 of column
        // 1, and the text is in row 1 of column 1.
        content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        content.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
        content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        // Image
        var imageBorder = new Border {
            Background = redBackground ? Brushes.DarkRed : (Brush)resources["MimeNoGreenLight"],
            Child = new Image {
                Margin = new Thickness(0, 0, 0, 5),
                VerticalAlignment = VerticalAlignment.Bottom,
                HorizontalAlignment = HorizontalAlignment.Center,
                Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/help.png"),
            }
        };
        imageBorder.SetValue(Grid.RowSpanProperty, 2);
        GridHelper.AddInRow(content, 0, 0, imageBorder);
        // Close button
        var closeButton = new Button {
            Style = (Style)Application.Current.Resources["closeButton"],
            Background = Brushes.Transparent,
            Margin = new Thickness(0),
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Right,
            Content = new Image {
                Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/close.png"),
            }
        };
        // Closes whatever popup the static field holds at the time of the click, not necessarily
        // the popup that contains this button.
        closeButton.Click += (sender, args) => popup.IsOpen = false;
        GridHelper.AddInRow(content, 0, 1, new Border {
            Background = redBackground ? Brushes.DarkRed : (Brush)resources["MimeNoGreenLight"],
            Child = closeButton
        });
        // Content
        var textBlock = new TextBlock {
            MaxWidth = 600,
            Margin = new Thickness(25, 15, 25, 15),
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Foreground = Brushes.White,
            TextWrapping = TextWrapping.Wrap
        };
        // The formatting tags are parsed here. Text that cannot be parsed appears literally.
        textBlock.Inlines.Add(Traverse(textContent));
        GridHelper.AddInRow(content, 1, 1, new Border {
            Background = redBackground ? Brushes.DarkRed : (Brush)resources["MimeNoGreen"],
            BorderBrush = Brushes.White,
            BorderThickness = new Thickness(1, 1, 0, 0),
            Child = textBlock
        });

        return content;
    }
}

public static class PathExtensions {
    /// <summary>
    /// Fractions outside 0..1 move the point along the tangent by the overshoot times the
    /// approximate length. With length 100 and tangent (1,0), fraction 1.5 shifts the point
    /// reported for that fraction by (50,0).
    /// </summary>
    public static Point Extrapolate(this PathGeometry path, double fraction) {
        path.GetPointAtFractionLength(fraction, out var point, out var tangent);
        if (fraction < 0) point -= tangent.ToVector() * path.GetApproximateLength() * -fraction;
        if (fraction > 1) point += tangent.ToVector() * path.GetApproximateLength() * (fraction - 1);
        return point;
    }

    public static Vector ToVector(this Point point) => new(point.X, point.Y);

    public static double GetApproximateLength(this PathGeometry path) {
        path.GetPointAtFractionLength(1, out var point, out _);
        // This is the straight distance from the first figure's start to the path's end, not the
        // arc length. An arc from (0,0) to (10,0) gives 10, and a closed path gives 0, so
        // extrapolation does not move it. A path with no figures throws.
        return (path.Figures.First().StartPoint - point).Length;
    }
}
