using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MIVENOR.Web
{
    public class DownloadManager : IDisposable
    {
        #region Private fields
        // These dictionaries contain temporary file which must be deleted in 'Dispose' method
        private Dictionary<string, string> _tempFileNames;
        #endregion

        #region Public properties
        public string BackupDirectory { get; set; }
        public string WebRoot { get; set; }
        public Int32 Timeout { get; set; }
        #endregion

        #region CTORs
        public DownloadManager(string webRoot, Int32 timeout = 60000)
        {
            WebRoot = webRoot;
            Timeout = timeout;
            _tempFileNames = new Dictionary<string, string>();
        }

        public DownloadManager(Int32 timeout = 60000) :this(null,timeout)
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Poor's man function: 
        /// 
        /// Try to download anmd install a file from an ini path. In case of errors try to use an alternate path. In case on further erro, return false to caller.
        /// </summary>
        /// <param name="webFilePath">The preferred ini path.</param>
        /// <param name="altWebFilePath">The alternate path to try.</param>
        /// <param name="localFilePath">The local path to write to.</param>
        /// <param name="progress">A optional progress indicator</param>returns>True in case of successful download.</returns>
        public async Task<bool> DownloadFile(string webFilePath, string altWebFilePath, string localFilePath, IProgress<DownloadProgressInfo> progress = null)
        {
            var success = await DownloadFile(webFilePath, localFilePath, progress);
            if (!success)
            {
                success = await DownloadFile(altWebFilePath, localFilePath, progress);
            }
            return success;
        }

        /// <summary>
        /// Asynchronous downloads a file from an URL specific folder. It supports progress reporting.
        /// </summary>
        /// <param name="webFilePath">The ini path of the remote file.</param>
        /// <param name="localFilePath">The full local path to the file write to.</param>
        /// <param name="progress">An IProgress instance to track the progress of the download.</param>
        /// <returns>A Task that resolves to true if the download was successfull, otherwise false.</returns>
        public async Task<bool> DownloadFile(string webFilePath, string localFilePath, IProgress<DownloadProgressInfo> progress = null)
        {
            var info = new DownloadState
            {
                localFilePath = localFilePath,
                progress = progress,
                success = false,
                onDownloadProgressChanged = new System.Net.DownloadProgressChangedEventHandler((s, e) =>
                {
                    progress?.Report(new DownloadProgressInfo()
                    {
                        Message = null,
                        Number = e.BytesReceived,
                        Total = e.TotalBytesToReceive
                    });
                })
            };

            try
            {
                string backupFile = Path.GetTempFileName();
                bool hadLocalFile = File.Exists(info.localFilePath);
                string fileUrl = (!string.IsNullOrEmpty(WebRoot) ? string.Format("{0}/{1}", WebRoot, webFilePath) : webFilePath);
                _tempFileNames?.Add(backupFile, backupFile);

                WebClientEx wc = null;
                await Task.Run(() =>
                {

                    wc = new WebClientEx(Timeout);
                    using var completed = new AutoResetEvent(false);

                    // The handlers are attached before the download starts, because a download that fails
                    // at once may complete before the next line runs.
                    wc.DownloadProgressChanged += info.onDownloadProgressChanged;
                    wc.DownloadFileCompleted += new AsyncCompletedEventHandler((s, e) =>
                    {
                        wc.Dispose();
                        info.success = e.Error == null;
                        info.progress?.Report(new DownloadProgressInfo()
                        {
                            Message = (e.Error == null ? "Download completato" : e.Error.Message),
                            LocalFile = null,
                            Completed = e.Error == null,
                            Errored = (e.Error != null)
                        });

                        // Notify completion
                        completed.Set();
                    });

                    try
                    {
                        if (hadLocalFile)
                        {
                            File.Copy(info.localFilePath, backupFile, true);
                        }
                        wc.DownloadFileAsync(new Uri(fileUrl), info.localFilePath);
                    }
                    catch (Exception ex)
                    {
                        info.progress?.Report(new DownloadProgressInfo()
                        {
                            Message = ex.Message,
                            Errored = true
                        });

                        // Notify completion
                        completed.Set();
                    }

                    // Wait for completion
                    completed.WaitOne();
                });

                if (File.Exists(backupFile))
                {
                    // The download empties the local file first: on failure the old one is put back, or the empty one removed
                    if (!info.success)
                    {
                        if (hadLocalFile)
                            File.Copy(backupFile, info.localFilePath, true);
                        else
                            File.Delete(info.localFilePath);
                    }

                    File.Delete(backupFile);
                    _tempFileNames?.Remove(backupFile);
                }

                wc?.Dispose();
            }
            catch (Exception e)
            {
                info.progress?.Report(new DownloadProgressInfo()
                {
                    Message = e.Message,
                    Errored = true
                });
            }

            return info.success;
        }

        /// <summary>
        /// Tries to download and install a zip file from an URL specific folder. In case of errors try to use an alternate path. In case on further erro, return false to caller.
        /// </summary>
        /// <param name="webFilePath">The preferred ini path.</param>
        /// <param name="altWebFilePath">The alternate path to try.</param>
        /// <param name="localFolder">The local folder to unzip the file to.</param>
        /// <param name="childFolder">If not empty, an optional child folder inside localFolder.</param>
        /// <param name="progress">A optional progress indicator.</param
        /// <returns>True in case of successful download.</returns>
        public async Task<bool> TryDownloadAndInstallZip(string webFilePath, string altWebFilePath, string localFolder, string childFolder, ZipFormat zipFormat = ZipFormat.Zip, IProgress<DownloadProgressInfo> progress = null)
        {
            var success = false;

            // Try file download 10 times
            for (int i = 0; i < 10; i++)
            {
                success = await DownloadAndInstallZip(webFilePath, localFolder, childFolder, zipFormat, progress);
                if (success)
                    break;
            }

            // If download fails, try using alternat remote path
            if (!success)
            {
                for (int i = 0; i < 10; i++)
                {
                    success = await DownloadAndInstallZip(altWebFilePath, localFolder, childFolder, zipFormat, progress);
                    if (success) break;
                }
            }

            return success;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Asynchronous downloads a zip file from an URL specific folder and installs it in the localFolder. It supports progress reporting.
        /// </summary>
        /// <param name="webFilePath">The ini path of the remote file.</param>
        /// <param name="localFolder">The local folder to unzip the file to.</param>
        /// <param name="childFolder">If not empty, an optional child folder inside localFolder.</param>
        /// <param name="progress">An IProgress instance to track the progress of the download.</param>
        /// <returns>A Task that resolves to true if the download was successfull, otherwise false.</returns>
        private async Task<bool> DownloadAndInstallZip(string webFilePath, string localFolder, string childFolder, ZipFormat zipFormat = ZipFormat.Zip, IProgress<DownloadProgressInfo> progress = null)
        {
            var info = new DownloadState
            {
                localFolder = localFolder,
                zipFormat = zipFormat,
                childFolder = childFolder,
                progress = progress,
                success = false,
                onDownloadProgressChanged = new System.Net.DownloadProgressChangedEventHandler((s, e) =>
                {
                    progress?.Report(new DownloadProgressInfo()
                    {
                        Message = null,
                        Number = e.BytesReceived,
                        Total = e.TotalBytesToReceive
                    });
                })
            };

            try
            {

                string tempFileName = Path.GetTempFileName();
                _tempFileNames?.Add(tempFileName, tempFileName);
                string fileUrl = (!string.IsNullOrEmpty(WebRoot) ? string.Format("{0}/{1}", WebRoot, webFilePath) : webFilePath);

                WebClientEx wc = null;
                await Task.Run(() =>
                {
                    wc = new WebClientEx(Timeout);
                    using var completed = new AutoResetEvent(false);

                    wc.DownloadProgressChanged += info.onDownloadProgressChanged;
                    wc.DownloadFileCompleted += new AsyncCompletedEventHandler((s, e) =>
                    {
                        wc.Dispose();
                        info.success = e.Error == null;
                        Exception error = e.Error;

                        // Unzip local file in destination directory
                        if (info.success)
                        {
                            try
                            {
                                InstallZip(tempFileName, info.localFolder, info.zipFormat, info.childFolder);
                            }
                            catch(Exception ex)
                            {
                                info.success = false;
                                error = ex;
                            }
                        }

                        info.progress?.Report(new DownloadProgressInfo()
                        {
                            Message = (error == null ? "Download completato" : error.Message),
                            LocalFile = null,
                            Completed = error == null,
                            Errored = (error != null)
                        });


                        // Notify completion
                        completed.Set();
                    });

                    // The download starts once the handlers are attached.
                    try
                    {
                        wc.DownloadFileAsync(new Uri(fileUrl), tempFileName);
                    }
                    catch (Exception ex)
                    {
                        info.progress?.Report(new DownloadProgressInfo()
                        {
                            Message = ex.Message,
                            Errored = true
                        });

                        // Notify completion
                        completed.Set();
                    }

                    // Wait for completion
                    completed.WaitOne();
                });

                _tempFileNames?.Remove(tempFileName);
                File.Delete(tempFileName);

                wc?.Dispose();
            }
            catch (Exception e)
            {
                info.progress?.Report(new DownloadProgressInfo()
                {
                    Message = e.Message,
                    Errored = true
                });

                info.success = false;
            }

            return info.success;
        }
        #endregion

        #region Utility methods
        public static void InstallZip(string sourceArchiveFileName, string rootFolder, ZipFormat zipFormat, string childFolder = null)
        {
            if (!string.IsNullOrEmpty(childFolder))
            {
                string fullChildFoldername = (string.IsNullOrEmpty(childFolder) ? rootFolder : rootFolder + @"\" + childFolder);
                if (Directory.Exists(fullChildFoldername))
                {
                    Directory.Delete(fullChildFoldername, true);
                    Directory.CreateDirectory(fullChildFoldername);
                }
                else if (File.Exists(fullChildFoldername))
                {
                    File.Delete(fullChildFoldername);
                    Directory.CreateDirectory(fullChildFoldername);
                }
            }

            if (zipFormat == ZipFormat.Zip)
            {
                // Entry by entry, to overwrite the files of an earlier installation; as in ZipFile.ExtractToDirectory,
                // an entry that would land outside rootFolder stops the installation.
                string rootPath = Path.GetFullPath(rootFolder + Path.DirectorySeparatorChar);
                using (ZipArchive archive = ZipFile.OpenRead(sourceArchiveFileName))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string path = Path.GetFullPath(Path.Combine(rootPath, entry.FullName));
                        if (!path.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                            throw new IOException("Extracting " + entry.FullName + " would write outside " + rootFolder);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        if (entry.Name.Length > 0)
                            entry.ExtractToFile(path, true);
                    }
                }
            }
            else if (zipFormat == ZipFormat.SevenZip)
            {
                using (SevenZipExtractor.ArchiveFile archiveFile = new SevenZipExtractor.ArchiveFile(sourceArchiveFileName, null))
                {
                    archiveFile.Extract(rootFolder, true); // extract all
                }
            }
        }

        private static string StripUnicode(string inputString)
        {
            return System.Text.Encoding.ASCII.GetString(
                System.Text.Encoding.Convert(
                    System.Text.Encoding.UTF8,
                    System.Text.Encoding.GetEncoding(
                        System.Text.Encoding.ASCII.EncodingName,
                        new System.Text.EncoderReplacementFallback("?"),
                        new System.Text.DecoderExceptionFallback()
                    ),
                    System.Text.Encoding.UTF8.GetBytes(inputString)
                )
            );
        }

        public static void DeleteByMatch(string localPath)
        {
            string dir = Path.GetDirectoryName(localPath);
            string filePattern = StripUnicode(Path.GetFileName(localPath));
            // A folder removed earlier has nothing left to delete
            if (!Directory.Exists(dir))
                return;
            foreach (var file in Directory.GetFiles(dir, filePattern))
            {
                File.Delete(file);
            }
        }


        public static void UninstallZip(string archivePath, string rootFolder)
        {
            using (var archive = ZipFile.OpenRead(archivePath))
            {
                foreach (var entry in archive.Entries)
                {
                    var entryName = entry.FullName;

                    if (entryName.EndsWith("/"))
                        continue;

                    var localPath = string.Format(@"{0}\{1}", rootFolder, entryName.Replace('/', '\\'));

                    if (Path.GetExtension(localPath).Equals(".ini", StringComparison.InvariantCultureIgnoreCase))
                        continue;

                    if(File.Exists(localPath))
                    {
                        File.Delete(localPath);
                    }
                    else
                    {
                        DeleteByMatch(localPath);
                    }
                }
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            try
            {
                // Access temporary copies of files
                foreach (var file in _tempFileNames.Values)
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }                
            }
            catch
            {
            }
        }
        #endregion

        #region Private types
        private sealed class DownloadState
        {
            public string localFilePath;
            public string localFolder;
            public ZipFormat zipFormat;
            public string childFolder;
            public IProgress<DownloadProgressInfo> progress;
            public bool success;
            public DownloadProgressChangedEventHandler onDownloadProgressChanged;
        }
        #endregion
    }
}
