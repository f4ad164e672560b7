using System.Collections.Generic;
using System.IO;

namespace Panther.Core.Stores.IO
{
    /// <summary>
    /// Defines an abstract store for file handling.
    /// </summary>
    public interface IFileStore
    {
        /// <summary>
        /// Opens a file for reading.
        /// </summary>
        /// <param name="filename">Filename to open.</param>
        /// <returns>A readable stream.</returns>
        Stream OpenFileRead(string filename);

        /// <summary>
        /// Opens a file for writing.
        /// </summary>
        /// <param name="filename">Filename to open.</param>
        /// <returns>A writable stream.</returns>
        Stream OpenFileWrite(string filename, bool clearIfExists = true);

        /// <summary>
        /// Creates an application directory position in the users My Documents folder.
        /// </summary>
        /// <param name="configurationDirectory">Directory to look for in My Documents.</param>
        /// <returns>Full directory name if successful.</returns>
        string GetOrCreateDirectoryInMyDocuments(string configurationDirectory);

        /// <summary>
        /// Gets the default equipment directory.
        /// </summary>
        /// <returns>Path to equipment directory if found / valid to use.</returns>
        string GetDefaultEquipmentDirectory();

        /// <summary>
        /// Gets all files found in a given directory.
        /// </summary>
        /// <param name="directory">Directory to look for files in.</param>
        /// <returns>An array of file names.</returns>
        string[] GetFiles(string directory);

        /// <summary>
        /// Gets all files with a given extension found in a given directory.
        /// </summary>
        /// <param name="directory">Directory to look for files in.</param>
        /// <param name="fileExtension">Extension to filter the file names with (e.g. *.xyz).</param>
        /// <returns>An array of file names.</returns>
        string[] GetFiles(string directory, string fileExtension);

        /// <summary>
        /// Gets all directories found in a given directory.
        /// </summary>
        /// <param name="directory">Directory to look for directories in.</param>
        /// <returns>An array of directory names.</returns>
        string[] GetDirectories(string directory);

        /// <summary>
        /// Moves a directory and its' contents to a new locaiton.
        /// </summary>
        /// <param name="sourceDirName">Source directory name.</param>
        /// <param name="destDirName">Destination direcrory name</param>
        void DirectoryMove(string sourceDirName, string destDirName);

        /// <summary>
        /// Deletes a directory including it's contents.
        /// </summary>
        /// <param name="path">Directory to delete.</param>
        /// <param name="recursive">Should remove all child directories too if true.</param>
        void DirectoryDelete(string path, bool recursive = false);

        /// <summary>
        /// Copies a file to some other location.
        /// </summary>
        /// <param name="sourceFileName">Source file.</param>
        /// <param name="destFileName">Destination file.</param>
        /// <param name="overWriteFile">Overwrite existing file if found.</param>
        void FileCopy(string sourceFileName, string destFileName, bool overWriteFile = false);

        /// <summary>
        /// Checks if a filename exists.
        /// </summary>
        /// <param name="filename">File to check for.</param>
        bool FileExists(string filename);

        /// <summary>
        /// Gets the filename of a given path.
        /// </summary>
        /// <param name="pathToFile">Path containing the file.</param>
        /// <param name="withExtension">Set to true to include the file extension (optional).</param>
        /// <returns>The original filename.</returns>
        string FileName(string pathToFile, bool withExtension = false);

        /// <summary>
        /// Combines two paths.
        /// </summary>
        /// <param name="path1">Path containing the file.</param>
        /// <param name="path2">Path of the file to append.</param>
        /// <returns>Combined path.</returns>
        string PathCombine(string path1, string path2);

        /// <summary>
        /// Returns extended file metadata as string key and value pairs.
        /// </summary>
        Dictionary<string, string> GetExtendedProperties(string filename);
    }
}
