// Stand-in for Xceed.Wpf.Toolkit.WatermarkTextBox (Extended.Wpf.Toolkit is not served here).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A TextBox that shows its Watermark, greyed, while it is empty and has no focus.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            nameof(Watermark), typeof(object), typeof(WatermarkTextBox),
            new PropertyMetadata(null, (d, e) => ((WatermarkTextBox)d).UpdateWatermark()));

        public object Watermark
        {
            get => GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        private Brush ownBackground;

        public WatermarkTextBox()
        {
            TextChanged += (s, e) => UpdateWatermark();
            GotKeyboardFocus += (s, e) => UpdateWatermark();
            LostKeyboardFocus += (s, e) => UpdateWatermark();
        }

        /// <summary>
        /// The watermark is painted as a VisualBrush background. The toolkit class also offers
        /// WatermarkTemplate and KeepWatermarkOnGotFocus, which this stub lacks.
        /// </summary>
        private void UpdateWatermark()
        {
            var show = Watermark != null && string.IsNullOrEmpty(Text) && !IsKeyboardFocused;
            if (!show)
            {
                if (ownBackground != null)
                {
                    Background = ownBackground;
                    ownBackground = null;
                }
                return;
            }
            if (ownBackground == null)
            {
                ownBackground = Background ?? Brushes.White;
            }
            var label = new Label
            {
                Content = Watermark,
                Foreground = Brushes.Gray,
                Background = ownBackground,
                Padding = Padding
            };
            Background = new VisualBrush(label)
            {
                Stretch = Stretch.None,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top
            };
        }
    }
}
