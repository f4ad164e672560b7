/*
 * Writes a configuration export to a PDF file at the given path, asynchronously.
 */
using Panther.Core.Model.ProductCode;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IConfigurationExportService
    {
        Task GenerateAndSaveToPdfFile(VWPConfigurationExport exporer, string filePath);
    }
}
