/*
 * WPF window code-behind; its one handler closes the window.
 */
using System.Windows;

namespace Viewer
{
	public partial class ReadingImportErrors : Window
	{
		public ReadingImportErrors()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Closing triggers the window's normal Closing/Closed events.
		/// </summary>
		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();	
		}
	}
}
