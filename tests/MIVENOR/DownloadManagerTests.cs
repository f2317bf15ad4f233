/*
 * Runs DownloadManager against an HttpListener on a free loopback port that serves byte arrays
 * from a dictionary. The tests cover falling back to a second address, putting back the old file
 * after a failed download, and installing zip and 7z archives into a temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MIVENOR.Web;
using Xunit;

namespace Tests.MIVENOR
{
    public class DownloadManagerTests : IDisposable
    {
        //! Serves Files from memory on 127.0.0.1 until disposed; anything else is 404
        sealed class LocalServer : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public string Root { get; }

            public LocalServer()
            {
                // Port 0 lets the system choose a free port. The probe is stopped before
                // HttpListener registers its prefix on that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                _listener.Prefixes.Add(Root + "/");
                _listener.Start();
                Task.Run(Serve);
            }

            async Task Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    // Dispose closes the listener, so the pending GetContextAsync throws; the
                    // catch is how the serving loop ends.
                    try { context = await _listener.GetContextAsync(); }
                    catch { return; }
                    // The request path without its leading slash is the key, so "alt/a.txt" is
                    // served at Root + "/alt/a.txt".
                    if (Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var data))
                    {
                        context.Response.ContentLength64 = data.Length;
                        context.Response.OutputStream.Write(data, 0, data.Length);
                    }
                    else
                        context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            }

            public void Dispose() => _listener.Close();
        }

        readonly LocalServer _server = new LocalServer();
        readonly DownloadManager _manager;
        readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public DownloadManagerTests()
        {
            // Root is the base that the tests' relative paths, such as "main/a.txt", are resolved
            // against on the server.
            _manager = new DownloadManager(_server.Root, 10000);
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _manager.Dispose();
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public async Task DownloadFileFallsBackToAlternateAddress()
        {
            // Only the alternate path is served, so "main/a.txt" gets a 404. The true result and
            // "nuovo" show that the second address was used.
            _server.Files["alt/a.txt"] = Encoding.UTF8.GetBytes("nuovo");
            var local = Path.Combine(_folder, "a.txt");
            Assert.True(await _manager.DownloadFile("main/a.txt", "alt/a.txt", local));
            Assert.Equal("nuovo", File.ReadAllText(local));
        }

        [Fact]
        public async Task FailedDownloadPutsBackTheOldFile()
        {
            var local = Path.Combine(_folder, "a.txt");
            File.WriteAllText(local, "vecchio");
            // "missing.txt" is not in Files, so the server answers 404.
            Assert.False(await _manager.DownloadFile("missing.txt", local));
            Assert.Equal("vecchio", File.ReadAllText(local));
            // With no old file there is nothing to put back
            var fresh = Path.Combine(_folder, "b.txt");
            Assert.False(await _manager.DownloadFile("missing.txt", fresh));
            Assert.False(File.Exists(fresh));
        }

        [Fact]
        public async Task ZipInstallEmptiesChildFolderAndUninstallKeepsIni()
        {
            var pack = Path.Combine(_folder, "pack");
            Directory.CreateDirectory(pack);
            File.WriteAllText(Path.Combine(pack, "old.txt"), "old");
            var archive = Path.Combine(_folder, "pack.zip");
            // Two entries lie under "pack/" and one at the root, so an install writes both inside
            // the child folder and in the target folder itself.
            using (var zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                foreach (var name in new[] { "pack/a.wav", "pack/pack.ini", "leggimi.txt" })
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write(name);
            }
            _server.Files["pack.zip"] = File.ReadAllBytes(archive);

            // The missing old.txt checked next shows that the child folder "pack" was emptied
            // before extraction.
            Assert.True(await _manager.TryDownloadAndInstallZip("pack.zip", "pack.zip", _folder, "pack"));
            Assert.False(File.Exists(Path.Combine(pack, "old.txt")));
            Assert.Equal("pack/a.wav", File.ReadAllText(Path.Combine(pack, "a.wav")));
            // Installing again overwrites the files outside the child folder too
            Assert.True(await _manager.TryDownloadAndInstallZip("pack.zip", "pack.zip", _folder, "pack"));

            // After uninstalling, a.wav is gone but pack.ini, also an entry of the archive, is
            // still there.
            DownloadManager.UninstallZip(archive, _folder);
            Assert.False(File.Exists(Path.Combine(pack, "a.wav")));
            Assert.True(File.Exists(Path.Combine(pack, "pack.ini")));
        }

        [Fact]
        public async Task SevenZipInstall()
        {
            File.WriteAllText(Path.Combine(_folder, "b.txt"), "sette");
            // This needs a 7z command on the path. Its output is read to the end before
            // WaitForExit so that a full pipe cannot stall the process.
            using (var p = Process.Start(new ProcessStartInfo("7z", "a -bd b.7z b.txt") { WorkingDirectory = _folder, UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            _server.Files["b.7z"] = File.ReadAllBytes(Path.Combine(_folder, "b.7z"));
            var target = Directory.CreateDirectory(Path.Combine(_folder, "out")).FullName;

            // With null as the child folder and ZipFormat.SevenZip, b.txt is expected directly in
            // target.
            Assert.True(await _manager.TryDownloadAndInstallZip("b.7z", "b.7z", target, null, ZipFormat.SevenZip));
            Assert.Equal("sette", File.ReadAllText(Path.Combine(target, "b.txt")));
        }
    }
}
