/*
 * Exports a picture of the configuration when the export button is clicked. ConfigurationView is
 * rendered to a bitmap, and both it and the "CompanyLogoDark" application resource are
 * PNG-encoded. The two byte arrays then go to the view model's ExportNewConfiguration. Nothing
 * happens unless the DataContext is a RuledBasedConfigurationViewModel.
 */
using Panther.Core.ViewModels.ConfigurationEditor;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Panther.WPF.Views.ConfigurationEditor
{
    /// <summary>
    /// Interaction logic for VWP2S17View.xaml
    /// </summary>
    public partial class VWP2S17View : BaseView
    {
        public VWP2S17View()
        {
            InitializeComponent();
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            RuledBasedConfigurationViewModel frm = DataContext as RuledBasedConfigurationViewModel;
            if (frm != null)
            {

                // Width and height are truncated to whole pixels, and the height gains 30 extra
                // pixels below the view. At 96 DPI one device-independent unit maps to one pixel.
                RenderTargetBitmap render = new RenderTargetBitmap((int)ConfigurationView.ActualWidth, (int)ConfigurationView.ActualHeight + 30, 96, 96, PixelFormats.Pbgra32);
                render.Render(ConfigurationView);
                // FindResource searches the application's resources, and the as-cast yields null
                // if the resource is not a BitmapImage.
                BitmapImage Logodark = Application.Current.FindResource("CompanyLogoDark") as BitmapImage;
                var imageBytes = BitmapImageToByteArray(render);
                var logoextra = BitmapImageToByteArray(Logodark);
                // The logo bytes are passed first and the snapshot second.
                frm.ExportNewConfiguration(logoextra, imageBytes);
            }
        }
        /// <summary>
        /// Encodes any BitmapSource, here both the rendered view and the logo, as a single-frame
        /// PNG. The stream is disposed after ToArray copies its contents out.
        /// </summary>
        private byte[] BitmapImageToByteArray(BitmapSource bitmapSource)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                data = ms.ToArray();
            }

            return data;
        }
    }
}
