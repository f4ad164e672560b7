/*
 * Backs IFileStore with direct System.IO calls, putting configuration folders under an application
 * folder in the user's Documents. Extended properties classify a file by its extension alone.
 * Image sizes are read from the first bytes of PNG, GIF, BMP and JPEG headers without decoding the
 * image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Panther.Core.Resources;

namespace Panther.Core.Stores.IO
{
    /// <summary>
    /// File handling on the local file system.
    /// </summary>
    public class FileStore : IFileStore
    {
        /// <summary>
        /// Matched against a lowercased extension, so entries must be lowercase and include the
        /// dot.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };
        private static readonly string[] VideoExtensions = { ".mp4", ".mov", ".avi", ".mkv", ".ts", ".m2ts", ".mpg", ".mpeg", ".wmv" };

        public Stream OpenFileRead(string filename)
        {
            // FileShare.Read lets others read the file while it is open but not write to it.
            return new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public Stream OpenFileWrite(string filename, bool clearIfExists = true)
        {
            // Create truncates the file; OpenOrCreate keeps its bytes and writes from the start,
            // so a shorter write leaves the old tail.
            return new FileStream(filename, clearIfExists ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write);
        }

        public string GetOrCreateDirectoryInMyDocuments(string configurationDirectory)
        {
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                LocalStrings.ApplicationName, configurationDirectory);

            // CreateDirectory does nothing when the folder already exists, so the full path comes
            // back either way: Documents/ApplicationName/configurationDirectory.
            return Directory.CreateDirectory(directory).FullName;
        }

        public string GetDefaultEquipmentDirectory()
        {
            return GetOrCreateDirectoryInMyDocuments("Equipment");
        }

        public string[] GetFiles(string directory)
        {
            return Directory.GetFiles(directory);
        }

        public string[] GetFiles(string directory, string fileExtension)
        {
            // fileExtension is passed as a wildcard search pattern, so it needs a form such as
            // "*.xml".
            return Directory.GetFiles(directory, fileExtension);
        }

        public string[] GetDirectories(string directory)
        {
            return Directory.GetDirectories(directory);
        }

        public void DirectoryMove(string sourceDirName, string destDirName)
        {
            Directory.Move(sourceDirName, destDirName);
        }

        public void DirectoryDelete(string path, bool recursive = false)
        {
            // Without recursive, a directory that is not empty throws.
            Directory.Delete(path, recursive);
        }

        public void FileCopy(string sourceFileName, string destFileName, bool overWriteFile = false)
        {
            // An existing destination throws unless overWriteFile is set.
            File.Copy(sourceFileName, destFileName, overWriteFile);
        }

        public bool FileExists(string filename)
        {
            return File.Exists(filename);
        }

        public string FileName(string pathToFile, bool withExtension = false)
        {
            return withExtension ? Path.GetFileName(pathToFile) : Path.GetFileNameWithoutExtension(pathToFile);
        }

        public string PathCombine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// Type (Image, Video or Other), Size, Width, Height, Duration, FrameRate, BitRate and Codex.
        /// Width and Height are read from the image header; the video fields need a decoder and stay 0.
        /// </summary>
        public Dictionary<string, string> GetExtendedProperties(string filename)
        {
            // Lowercasing lets ".PNG" match. A renamed file is classified by its new extension.
            var extension = Path.GetExtension(filename).ToLowerInvariant();
            var type = Array.IndexOf(ImageExtensions, extension) >= 0 ? "Image"
                : Array.IndexOf(VideoExtensions, extension) >= 0 ? "Video" : "Other";
            // An image whose header is not recognised reports a width and height of 0.
            var (width, height) = type == "Image" ? ReadImageSize(filename) : (0, 0);

            // Size is the file length in bytes.
            return new Dictionary<string, string>
            {
                ["Type"] = type,
                ["Size"] = new FileInfo(filename).Length.ToString(),
                ["Width"] = width.ToString(),
                ["Height"] = height.ToString(),
                ["Duration"] = "0",
                ["FrameRate"] = "0",
                ["BitRate"] = "0",
                ["Codex"] = "0",
            };
        }

        private static (int width, int height) ReadImageSize(string filename)
        {
            using var reader = new BinaryReader(File.OpenRead(filename));
            // 26 bytes covers the furthest fixed offset read below, the end of the BMP height. A
            // shorter file returns fewer bytes, hence the length checks.
            var header = reader.ReadBytes(26);

            // PNG: the IHDR chunk stores width and height big-endian at offsets 16 and 20.
            if (header.Length >= 24 && header[0] == 0x89 && header[1] == (byte)'P')
                return (BigEndian(header, 16), BigEndian(header, 20));
            // GIF: width and height are little-endian 16-bit values at offsets 6 and 8, so bytes
            // 40 01 give 320.
            if (header.Length >= 10 && header[0] == (byte)'G' && header[1] == (byte)'I')
                return (header[6] | header[7] << 8, header[8] | header[9] << 8);
            // BMP: width and height are 32-bit values at offsets 18 and 22. A top-down bitmap
            // stores a negative height, hence Math.Abs.
            if (header.Length >= 26 && header[0] == (byte)'B' && header[1] == (byte)'M')
                return (BitConverter.ToInt32(header, 18), Math.Abs(BitConverter.ToInt32(header, 22)));
            if (header.Length >= 2 && header[0] == 0xFF && header[1] == 0xD8)
            {
                // JPEG: walk the segments up to the start-of-frame marker, which holds the size.
                reader.BaseStream.Position = 2;
                // Stopping 9 bytes early leaves room for the 4-byte marker and the 5 frame bytes.
                while (reader.BaseStream.Position < reader.BaseStream.Length - 9)
                {
                    var segment = reader.ReadBytes(4);
                    // Anything but FF here means no marker, so the walk gives up and (0, 0) is
                    // returned.
                    if (segment[0] != 0xFF)
                        break;
                    // The big-endian length counts its own two bytes, which are already read,
                    // hence the skip of length - 2.
                    var length = segment[2] << 8 | segment[3];
                    if (segment[1] >= 0xC0 && segment[1] <= 0xC3)
                    {
                        var frame = reader.ReadBytes(5);
                        // SOF0 to SOF3 hold precision, height and width, so the frame bytes 08 01
                        // E0 02 80 give 640 × 480.
                        return (frame[3] << 8 | frame[4], frame[1] << 8 | frame[2]);
                    }
                    reader.BaseStream.Position += length - 2;
                }
            }

            return (0, 0);
        }

        /// <summary>
        /// The most significant byte comes first: 00 00 01 E0 gives 480.
        /// </summary>
        private static int BigEndian(byte[] bytes, int index) =>
            bytes[index] << 24 | bytes[index + 1] << 16 | bytes[index + 2] << 8 | bytes[index + 3];
    }
}
