/*
 * Code-behind for a configuration editor view. Its export button snapshots the rendered
 * configuration area and a logo resource as PNG bytes and hands both to the view model's export.
 */
using System.Windows.Controls;
using Panther.Core.ViewModels.ConfigurationEditor;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;
using System.Linq;

namespace Panther.WPF.Views.ConfigurationEditor
{
    /// <summary>
    /// VWP2S3.xaml 的互動邏輯
    /// </summary>
    public partial class VWP2S3View : MvvmCross.Platforms.Wpf.Views.MvxWpfView
    {
        public VWP2S3View()
        {
            InitializeComponent();
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            RuledBasedConfigurationViewModel viewModel = DataContext as RuledBasedConfigurationViewModel;
            if(viewModel != null)
            {
                // ActualWidth and ActualHeight are truncated to whole pixels at 96 dpi, and 30
                // extra rows are added below; for example, a 640.7 × 480 area gives a 640 × 510
                // bitmap whose extra rows stay transparent.
                RenderTargetBitmap bitmap = new RenderTargetBitmap(
                        (int)ConfigurationView.ActualWidth, (int)ConfigurationView.ActualHeight+30, 96, 96,
                        PixelFormats.Pbgra32
                        );
                bitmap.Render(ConfigurationView);

                // The as cast yields null if the resource is of another type.
                BitmapImage logo = Application.Current.FindResource("CompanyLogoDark") as BitmapImage;
                byte[] nodeImageData = BitmapImageToByteArray(bitmap);
                byte[] logoImageData = BitmapImageToByteArray(logo);

                viewModel.ExportNewConfiguration(logoImageData, nodeImageData);
            }
        }

        private byte[] BitmapImageToByteArray(BitmapSource bitmapSource)
        {
            // Encodes one frame as PNG into memory and returns the bytes.
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            byte[] pngImageData;
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                pngImageData = stream.ToArray();
            }
            return pngImageData;
        }
    }
}
