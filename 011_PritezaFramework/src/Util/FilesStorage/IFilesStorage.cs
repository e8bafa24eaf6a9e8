using System;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Framework.Util.FilesStorage
{
    /// <summary>
    /// Interface representing general container of arbitrary files.
    /// </summary>
    /// <remarks>Warning: take into account, that the the object should be properly disposed!</remarks>
    public interface IFilesStorage : IDisposable, IEnumerable<string>
    {
        /// <summary>
        /// The filename of the file storage.
        /// </summary>
        string Filename { get; }

        #region Files reading and writing

        /// <summary>
        /// Copies file from physical filesystem to the storage. The inner name of the file is the same as the name of the disk file.
        /// </summary>
        /// <param name="filename"></param>
        void AddFile(string filename);

        /// <summary>
        /// Provides data stream for writing file to storage. The caller is reponsible for proper use, and for closing of the stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="fileInfo"></param>
        void AddFile(Stream stream, StorageFileInfo fileInfo);

        /// <summary>
        /// Retrieves the stream containing content of the requested file. The caller is responsible for proper use, and for closing the stream
        /// date data are written to any other stream (including disk)
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        Stream GetFile(string filename);
        /// <summary>
        /// Same as GetFile(string), but finds the file by its info. The caller closes the returned
        /// stream.
        /// </summary>
        Stream GetFile(StorageFileInfo fileInfo);
        #endregion

        #region File checks

        /// <summary>
        /// Checks, if there is a file with the given name stored in the storage.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        bool Contains(string filename);

        /// <summary>
        /// Same as Contains(string), but checks by file info.
        /// </summary>
        bool Contains(StorageFileInfo fileInfo);
        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of the files stored in the file storage.
        /// </summary>
        int FilesCount { get; }

        /// <summary>
        /// Determines if storage is open in read only mode
        /// </summary>
        bool ReadOnly { get; } 
        #endregion

    }
}
