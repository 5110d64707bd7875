// Stand-in for Xceed.Wpf.Toolkit.ButtonSpinner (Extended.Wpf.Toolkit is not served here).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinDirection Direction { get; }

        public SpinEventArgs(SpinDirection direction)
        {
            Direction = direction;
        }
    }

    /// <summary>
    /// Shows its Content beside an up and a down button; each press raises Spin with its direction.
    /// The owner changes the Content.
    /// </summary>
    public class ButtonSpinner : ContentControl
    {
        public event EventHandler<SpinEventArgs> Spin;

        public ButtonSpinner()
        {
            var buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            buttons.AppendChild(SpinButton("▲", SpinDirection.Increase));
            buttons.AppendChild(SpinButton("▼", SpinDirection.Decrease));

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            content.SetValue(MarginProperty, new Thickness(4, 0, 4, 0));

            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(buttons);
            panel.AppendChild(content);

            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.AppendChild(panel);

            Template = new ControlTemplate(typeof(ButtonSpinner)) { VisualTree = border };
            BorderBrush = System.Windows.Media.Brushes.Gray;
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, args) =>
            {
                if ((args.OriginalSource as FrameworkElement)?.Tag is SpinDirection direction)
                {
                    // In this stub every button click raises Spin. The toolkit's ButtonSpinner
                    // also has AllowSpin and ValidSpinDirection, which can block spinning; this
                    // stub has neither.
                    Spin?.Invoke(this, new SpinEventArgs(direction));
                }
            }));
        }

        private static FrameworkElementFactory SpinButton(string arrow, SpinDirection direction)
        {
            var button = new FrameworkElementFactory(typeof(RepeatButton));
            button.SetValue(ContentProperty, arrow);
            button.SetValue(TagProperty, direction);
            button.SetValue(FontSizeProperty, 7.0);
            button.SetValue(PaddingProperty, new Thickness(3, 0, 3, 0));
            return button;
        }
    }
}
