using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Viewer
{
    public partial class Splash
    {
        public Splash()
        {
            InitializeComponent();
            // Shows three version parts, major.minor.build, for example "1.2.3".
            txtVersion.Text = Assembly.GetEntryAssembly().GetName().Version.ToString(3);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Either Escape or Return closes the splash.
            if (e.Key == Key.Escape || e.Key == Key.Return)
            {
                Close();
            }
        }

        private void TextBlock_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-click saves a snapshot of the border to the user's temp folder, with the
            // window Title "Splash" as the file name.
            SaveAsImage(border, Title);
        }

        /// <summary>
        /// Save the element as a JPEG image
        /// </summary>
        private static void SaveAsImage(FrameworkElement element, string name)
        {
            // The size is truncated to whole pixels. At 96 dpi one unit is one pixel.
            var h = (int)element.ActualHeight;
            var w = (int)element.ActualWidth;

            var bmp = new RenderTargetBitmap(w, h, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

            bmp.Render(element);

            BitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));

            using (Stream stm = File.Create(Path.Combine(Path.GetTempPath(), string.Format("{0}.jpg", name)))) encoder.Save(stm);
        }
    }
}
