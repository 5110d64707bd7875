using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ChoreoMasterMobile.Helper;

public static class RemoveChildHelper {
    /// <summary>
    /// Children are compared by reference. Parents of other types, and a null parent, are left
    /// unchanged.
    /// </summary>
    [Description( "Removes the specified child from its parent." )]
    public static void RemoveChild( this DependencyObject parent, UIElement child ) {
        if( parent is Panel panel ) {
            // Panel
            panel.Children.Remove( child );
        } else if( parent is Decorator decorator ) {
            // Border etc
            if( decorator.Child == child )
                decorator.Child = null;
        } else if( parent is ContentPresenter presenter ) {
            // This control does some nice layout, so use it if we can
            if( presenter.Content == child )
                presenter.Content = null;
        } else if( parent is ContentControl control ) {
            // Will work for all other controls that inherit from ContentControl
            if( control.Content == child )
                control.Content = null;
        }
    }
}
