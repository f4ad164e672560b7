/*
 * Writes a client-facing PDF at a given path from a configuration export model. The public method
 * attaches a writer to a new file, then adds content top to bottom: the company logo at the right,
 * a header with the device model name, the configuration name, the rear panel image, and a "System
 * brief description" heading. The private helper builds the text block under that heading from the
 * product code, description, parts list and notes. The three header fonts are shared fields reused
 * across these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Panther.Core.Model.ProductCode;

namespace Panther.PDFExport
{
    /// <summary>
    /// Exports the rear panel and parts list to a PDF file, formatted and ready to send to clients.
    /// </summary>   
    public class PDFExporter
    {
        private readonly iTextSharp.text.Font headerFont = FontFactory.GetFont("Helvetica", 18, Font.BOLD, BaseColor.DarkGray);
        private readonly iTextSharp.text.Font header2Font = FontFactory.GetFont("Helvetica", 12, Font.BOLD, BaseColor.DarkGray);
        private readonly iTextSharp.text.Font header3Font = FontFactory.GetFont("Helvetica", 10, Font.BOLD, BaseColor.Black);

        /// <summary>
        /// The file at filePath is created or overwritten, and both image byte sources in the model
        /// are loaded as images, so they must hold readable image data.
        /// </summary>
        public void CreateAndSavePDFDocument(string filePath, VWPConfigurationExport configurationExportModel)
        {
            Document document = new();

            // The writer must be bound to the document before Open, or the added content has no
            // output to go to.
            PdfWriter.GetInstance(document, new FileStream(filePath, FileMode.Create));
            document.Open();

            /* Company logo  */
            Image image = Image.GetInstance(configurationExportModel.CompanyLogo);
            image.Alignment = Image.ALIGN_RIGHT;
            image.SpacingAfter = 20;
            // The logo is drawn at 35 percent of its natural size; the rear panel image below uses
            // 50 percent.
            image.ScalePercent(35f);
            document.Add(image);

            /* Generic configuration message */
            document.Add(new Phrase(configurationExportModel.DeviceModelName + " Configuration", headerFont));
            // Wrapping the name in a Paragraph puts it on its own line under the model header.
            document.Add(new Paragraph(new Phrase(configurationExportModel.ConfiguationName, header2Font)));

            // Image of the rear panel
            Image backImage = Image.GetInstance(configurationExportModel.ConfigurationImage);
            backImage.ScalePercent(50f);
            Paragraph imageParagraph = new();
            // Adding the image to a Paragraph lets the left indentation and alignment below apply
            // to it.
            imageParagraph.Add(backImage);
            imageParagraph.IndentationLeft = 20;
            imageParagraph.Alignment = Element.ALIGN_LEFT;
            document.Add(imageParagraph);

            /* Title for the system description, and the description */
            {
                Paragraph systemDescriptionHeader = new("System brief description", header2Font);
                systemDescriptionHeader.SpacingBefore = 20;
                systemDescriptionHeader.SpacingAfter = 10;
                document.Add(systemDescriptionHeader);
            }

            Paragraph systemDescription = AddSystemDescriptionNotes(configurationExportModel);
            systemDescription.IndentationLeft = 20;
            document.Add(systemDescription);

            // Close finishes the PDF; content added after this point is not written.
            document.Close();
        }

        /// <summary>
        /// Builds one Paragraph in a fixed order: product code, product description, one line per
        /// part, then each additional note. The caller sets its indentation.
        /// </summary>
        private Paragraph AddSystemDescriptionNotes(VWPConfigurationExport configurationExportModel)
        {
            Paragraph systemDescriptionNotes = new();
            systemDescriptionNotes.Alignment = Element.ALIGN_LEFT;

            // Product code
            systemDescriptionNotes.Add(new Paragraph(configurationExportModel.ProductCode));

            // Product description
            systemDescriptionNotes.Add(new Paragraph(configurationExportModel.ProductDescription));

            var inputs = new Dictionary<string, int>();
            var outputs = new Dictionary<string, int>();
            foreach (var part in configurationExportModel.PartsList)
            {
                if (part.Key.Contains("input", StringComparison.InvariantCultureIgnoreCase))
                {
                    inputs.Add(part.Key, part.Value);
                }
            }

            // Add all the parts to the document
            foreach (var part in configurationExportModel.PartsList)
            {
                // Parts with a null or empty name are skipped.
                if (!string.IsNullOrEmpty(part.Key))
                {

                    // Parts without a count are listed without a count prefix
                    var prefix = part.Value == 0 ? "" : part.Value + "x ";

                    systemDescriptionNotes.Add(new Paragraph("- " + prefix + part.Key));
                }
            }

            // Add the additional information to the document
            foreach (var note in configurationExportModel.AdditionalInformation)
            {
                // Each note becomes its own line, in the order given.
                systemDescriptionNotes.Add(new Paragraph(note));
            }

            return systemDescriptionNotes;
        }
    }
}
