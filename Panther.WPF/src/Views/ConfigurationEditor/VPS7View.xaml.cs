/*
 * Exports the configuration diagram as PNG data. The export button renders the ConfigurationView
 * element to a bitmap and PNG-encodes it along with the CompanyLogoDark application resource. Both
 * byte arrays go to the view model's ExportNewConfiguration.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.WPF.Controls;

namespace Panther.WPF.Views.ConfigurationEditor;

public partial class VPS7View : BaseView  // This view must not be a BasePageView as it will bind the ContentСontrol within the WholeView to this DataContext
{
    #region constructor
    public VPS7View()
    {
        this.InitializeComponent();
    }

    #endregion

    private void ExportButton_Click( object sender, RoutedEventArgs e )
    {
        // Export happens only when the DataContext is a RuledBasedConfigurationViewModel.
        if( DataContext is RuledBasedConfigurationViewModel configurationViewModel )
        {
            // Sizes are truncated to whole pixels and 30 rows are added to the height; at 96 DPI a
            // view of 812.7 x 400.2 units gives an 812 x 430 bitmap.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap( (int)ConfigurationView.ActualWidth, (int)ConfigurationView.ActualHeight + 30, 96, 96, PixelFormats.Pbgra32 );
            renderTargetBitmap.Render( this.ConfigurationView );
            var companyLogo = Application.Current.FindResource( "CompanyLogoDark" ) as System.Windows.Media.Imaging.BitmapImage;

            var configurationImage = BitmapImageToByteArray( renderTargetBitmap );
            var companyLogoImage = BitmapImageToByteArray( companyLogo );

            configurationViewModel.ExportNewConfiguration( companyLogoImage, configurationImage );
        }
    }

    /// <summary>
    /// Encodes the bitmap as a single-frame PNG in memory and returns its bytes.
    /// </summary>
    private byte[] BitmapImageToByteArray( System.Windows.Media.Imaging.BitmapSource bitmapSource )
    {
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add( BitmapFrame.Create( bitmapSource ) );

        byte[] bit;
        using (var stream = new MemoryStream())
        {
            encoder.Save( stream );
            bit = stream.ToArray();
        }

        return bit;
    }
}
