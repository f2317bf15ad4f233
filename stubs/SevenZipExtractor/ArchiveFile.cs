// Stand-in for the SevenZipExtractor library (a wrapper of the native 7z.dll), with the members that
// MIVENOR.Web.DownloadManager calls; the archive is read with the SharpCompress package.
using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace SevenZipExtractor
{
    public class ArchiveFile : IDisposable
    {
        private readonly IArchive _archive;

        //! libraryFilePath names 7z.dll for the native library; SharpCompress needs none
        public ArchiveFile(string archiveFilePath, string libraryFilePath)
        {
            _archive = ArchiveFactory.Open(archiveFilePath);
        }

        public void Extract(string outputFolder, bool overwrite)
        {
            Directory.CreateDirectory(outputFolder);
            _archive.WriteToDirectory(outputFolder, new ExtractionOptions { ExtractFullPath = true, Overwrite = overwrite });
        }

        public void Dispose()
        {
            _archive.Dispose();
        }
    }
}
