/*
 * Parses a firmware package file name (a word of letters, digits or underscores, a dash, a
 * four-part dotted version, optional extra text, then .zip) into a product name and a Version. A
 * name that does not match gives an instance with both properties null.
 */
using Panther.Core.Devices;
using System;
using System.Text.RegularExpressions;

namespace Panther.Core.Model
{
    public class FirmwareUpdateFileInfo
    {
        public string Product { get; private set; }
        public Version Version { get; private set; }

        public static FirmwareUpdateFileInfo FromFileName(string line)
        {
            // Anchored at both ends and matched case-insensitively, so a name ending in .ZIP
            // matches too; ADA-0.0.6.7.zip gives product ADA and version 0.0.6.7.
            const string startFilename = @"^(?<PRODUCT>\w+)-(?<VERSION>\d+\.\d+\.\d+\.\d+).*\.zip$";

            //ADA-0.0.6.7.zip
            //ADA-0.0.6.7.e0651a1fd6f9.zip

            var match = Regex.Match(line, startFilename, RegexOptions.IgnoreCase);
            if(match.Success)
            {
                var ver = match.Groups["VERSION"].Value ;
                var version = new Version(ver);
                return new FirmwareUpdateFileInfo() { Product = match.Groups["PRODUCT"].Value, Version = version };
            }
            return new FirmwareUpdateFileInfo();
        }

        public override string ToString()
        {
            return $"{Product}{Version.Major}";
        }
    }
}
