// Stand-in for Syncfusion's WPF docking library (DockingManager and DockState), which no registry
// here serves. It holds only what Chronicle uses and lays out plainly: no floating windows, no
// dragging, no pane headers drawn.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Tools.Controls")]

namespace Syncfusion.Windows.Tools.Controls
{
    public enum DockState
    {
        Dock,
        /// <summary>
        /// A Float child gets no window of its own here: the layout treats it exactly like a Dock
        /// child, placing it on its SideInDockedMode side, whereas Syncfusion shows a floating pane
        /// in a separate window.
        /// </summary>
        Float,
        Hidden,
        Document
    }

    /// <summary>
    /// Each child docks on its SideInDockedMode side, taking at most a quarter of the room left on
    /// that axis; Document children fill what remains. A Hidden child is collapsed, and shows again
    /// when its State changes back.
    /// </summary>
    public class DockingManager : Panel
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.RegisterAttached(
            "Header", typeof(object), typeof(DockingManager));

        public static readonly DependencyProperty SideInDockedModeProperty = DependencyProperty.RegisterAttached(
            "SideInDockedMode", typeof(Dock), typeof(DockingManager),
            new FrameworkPropertyMetadata(Dock.Left, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty StateProperty = DependencyProperty.RegisterAttached(
            "State", typeof(DockState), typeof(DockingManager),
            new FrameworkPropertyMetadata(DockState.Dock, FrameworkPropertyMetadataOptions.AffectsParentMeasure, OnStateChanged));

        /// <summary>
        /// This flag is stored but never read, so Document children are stretched over the
        /// remaining space the same way whatever it holds; in Syncfusion, setting it true gathers
        /// Document children into a tabbed document container.
        /// </summary>
        public bool UseDocumentContainer { get; set; }

        public static object GetHeader(DependencyObject element)
        {
            return element.GetValue(HeaderProperty);
        }

        public static void SetHeader(DependencyObject element, object value)
        {
            element.SetValue(HeaderProperty, value);
        }

        public static Dock GetSideInDockedMode(DependencyObject element)
        {
            return (Dock)element.GetValue(SideInDockedModeProperty);
        }

        public static void SetSideInDockedMode(DependencyObject element, Dock value)
        {
            element.SetValue(SideInDockedModeProperty, value);
        }

        public static DockState GetState(DependencyObject element)
        {
            return (DockState)element.GetValue(StateProperty);
        }

        public static void SetState(DependencyObject element, DockState value)
        {
            element.SetValue(StateProperty, value);
        }

        static void OnStateChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var child = element as UIElement;
            if (child != null)
            {
                child.Visibility = (DockState)e.NewValue == DockState.Hidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Layout(availableSize, false);
            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                            double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Layout(finalSize, true);
            return finalSize;
        }

        /// <summary>
        /// Measures, or arranges, the docked children in order and then the documents in the rest.
        /// </summary>
        void Layout(Size size, bool arrange)
        {
            var rest = new Rect(size);
            foreach (UIElement child in InternalChildren)
            {
                if (GetState(child) == DockState.Document)
                {
                    continue;
                }

                var side = GetSideInDockedMode(child);
                bool horizontal = side == Dock.Left || side == Dock.Right;
                var room = horizontal ? new Size(rest.Width / 4, rest.Height) : new Size(rest.Width, rest.Height / 4);
                if (!arrange)
                {
                    child.Measure(room);
                }

                double width = horizontal ? Math.Min(child.DesiredSize.Width, room.Width) : rest.Width;
                double height = horizontal ? rest.Height : Math.Min(child.DesiredSize.Height, room.Height);
                var slot = new Rect(side == Dock.Right ? rest.Right - width : rest.X,
                                    side == Dock.Bottom ? rest.Bottom - height : rest.Y, width, height);
                if (arrange)
                {
                    child.Arrange(slot);
                }

                if (horizontal)
                {
                    rest.Width -= width;
                    rest.X += side == Dock.Left ? width : 0;
                }
                else
                {
                    rest.Height -= height;
                    rest.Y += side == Dock.Top ? height : 0;
                }
            }

            foreach (UIElement child in InternalChildren)
            {
                if (GetState(child) != DockState.Document)
                {
                    continue;
                }

                if (arrange)
                {
                    child.Arrange(rest);
                }
                else
                {
                    child.Measure(rest.Size);
                }
            }
        }
    }
}
