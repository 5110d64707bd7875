// Stand-in for Xceed.Wpf.Toolkit.ColorCanvas (Extended.Wpf.Toolkit is not served here).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Picks a colour with one slider per channel and shows it. SelectedColor binds two-way.
    /// </summary>
    public class ColorCanvas : ContentControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ColorCanvas)d).ShowColor()));

        public static readonly DependencyProperty UsingAlphaChannelProperty = DependencyProperty.Register(
            nameof(UsingAlphaChannel), typeof(bool), typeof(ColorCanvas),
            new PropertyMetadata(true, (d, e) => ((ColorCanvas)d).alpha.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public bool UsingAlphaChannel
        {
            get => (bool)GetValue(UsingAlphaChannelProperty);
            set => SetValue(UsingAlphaChannelProperty, value);
        }

        private readonly Slider alpha = Channel();
        private readonly Slider red = Channel();
        private readonly Slider green = Channel();
        private readonly Slider blue = Channel();
        private readonly Rectangle preview = new Rectangle { Height = 24, Stroke = Brushes.Gray };
        private bool showing;

        /// <summary>
        /// This stub has only channel sliders and a preview. The toolkit's ColorCanvas also offers
        /// a colour spectrum, a shade area and a hex text box.
        /// </summary>
        public ColorCanvas()
        {
            var panel = new StackPanel { MinWidth = 150 };
            panel.Children.Add(preview);
            foreach (var slider in new[] { alpha, red, green, blue })
            {
                panel.Children.Add(slider);
                slider.ValueChanged += (s, e) => TakeColor();
            }
            Content = panel;
            ShowColor();
        }

        private static Slider Channel() => new Slider { Minimum = 0, Maximum = 255, Value = 255, IsSnapToTickEnabled = true, TickFrequency = 1 };

        private void ShowColor()
        {
            var color = SelectedColor ?? Colors.Transparent;
            showing = true;
            alpha.Value = color.A;
            red.Value = color.R;
            green.Value = color.G;
            blue.Value = color.B;
            showing = false;
            preview.Fill = new SolidColorBrush(color);
        }

        private void TakeColor()
        {
            if (showing)
                return;
            var a = UsingAlphaChannel ? (byte)alpha.Value : (byte)255;
            SelectedColor = Color.FromArgb(a, (byte)red.Value, (byte)green.Value, (byte)blue.Value);
        }
    }
}
