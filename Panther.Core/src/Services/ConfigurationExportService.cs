using System.Threading.Tasks;
using Panther.Core.Model.ProductCode;
using Panther.PDFExport;

namespace Panther.Core.Services
{
    /// <summary>
    /// Writes the configuration export as a PDF document.
    /// </summary>
    public class ConfigurationExportService : IConfigurationExportService
    {
        public Task GenerateAndSaveToPdfFile(VWPConfigurationExport exporer, string filePath)
        {
            return Task.Run(() => new PDFExporter().CreateAndSavePDFDocument(filePath, exporer));
        }
    }
}
