/*
 * Maps a boolean visibility setting to a docking state and back: true shows the pane docked and
 * false hides it.
 */
namespace Viewer
{
   using System;
   using System.Globalization;
   using System.Windows.Data;

   using Syncfusion.Windows.Tools.Controls;

   [ValueConversion(typeof(bool), typeof(DockState))]
   internal class BooleanToDockStateConverter : IValueConverter
   {
       public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
       {
           return (bool)value ? DockState.Dock : DockState.Hidden;
       }

       public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
       {
           var dockState = (DockState)value;
           // Docked, document and floating states all count as visible, and every other state
           // converts back to false.
           return dockState == DockState.Dock || dockState == DockState.Document || dockState == DockState.Float;
       }
   }
}
