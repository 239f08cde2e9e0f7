namespace Viewer
{
   using System;
   using System.Windows;

   /// <summary>
   /// Interaction logic for App.xaml
   /// </summary>
   public partial class App : Application
   {
       /// <summary>
       /// Any exception reaching the dispatcher is fatal: it is written to the Windows Application
       /// event log when permitted, shown to the user, and the app shuts down instead of
       /// continuing.
       /// </summary>
       void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
       {
           try
           {
               System.Diagnostics.EventLog.WriteEntry("Chronicle", "Chronicle encountered the following error and had to exit...\n" + e.Exception,
                    System.Diagnostics.EventLogEntryType.Error);
           }
           catch (System.Security.SecurityException)
           {
               // This can occur when the app is installed for all users. The program must be running with admin rights to do this logging.
           }
           // Let the user know the program has to close.
           System.Windows.MessageBox.Show("Chronicle has encountered an error and must exit.\nPlease use Event Viewer to view the Windows Application log for more details.",
               "Chronicle", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
           // Tell the app to shutdown.
           this.Shutdown();
           // Mark the event as handled so the system doesn't have to do its standard application kill sequence.
           e.Handled = true;
       }
   }
}
