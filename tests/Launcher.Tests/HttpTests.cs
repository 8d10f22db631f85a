/*
 * Exercises HttpRequest and MultiThreadDownloader against a TestServer on loopback. The downloader
 * tests go through Download, which starts one run and posts its callbacks to a shared dispatcher
 * thread. Download records every callback into a Run, waits for onComplete, reads back the saved
 * files and then deletes its temporary backup folder. The assertions run on Run afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Launcher.Scripts;
using LitJson;
using Xunit;

namespace Launcher.Tests
{
    public class HttpTests
    {
        /// <summary>
        /// Set by WindowDispatcher's factory. Callbacks compare Thread.CurrentThread with it to
        /// prove they were marshalled.
        /// </summary>
        private static Thread dispatcherThread;

        /// <summary>
        /// Stands for the window's thread. Mono runs one dispatcher loop per process, so the tests
        /// share it.
        /// </summary>
        private static readonly Lazy<Dispatcher> WindowDispatcher = new Lazy<Dispatcher>(() =>
        {
            var ready = new TaskCompletionSource<Dispatcher>();
            dispatcherThread = new Thread(() =>
            {
                // CurrentDispatcher creates the dispatcher owned by this new thread, so everything
                // the downloader posts runs here.
                ready.SetResult(Dispatcher.CurrentDispatcher);
                Dispatcher.Run();
            }) { IsBackground = true };
            dispatcherThread.Start();
            // Blocks until the thread has published its dispatcher, so Value never hands out one
            // whose loop owner does not exist yet.
            return ready.Task.Result;
        });

        [Fact]
        public async Task FetchUrlReturnsTheBodyAndThrowsOnNotFound()
        {
            // The body is the bytes of the characters 4 and 2, so the string read back is "42".
            using (var server = new TestServer(new Dictionary<string, byte[]> { { "getversion.php", new byte[] { (byte)'4', (byte)'2' } } }))
            {
                Assert.Equal("42", await HttpRequest.FetchUrlAsync(server.BaseUrl + "getversion.php"));
                // An unknown path gets a 404 from TestServer, and EnsureSuccessStatusCode turns
                // that into HttpRequestException.
                await Assert.ThrowsAsync<HttpRequestException>(() => HttpRequest.FetchUrlAsync(server.BaseUrl + "missing.php"));
            }
        }

        [Fact]
        public async Task PostJsonSendsTheDataAsOneJsonObjectToLogUrl()
        {
            using (var server = new TestServer(new Dictionary<string, byte[]>()))
            {
                // LogUrl is static, so every later PostJsonAsync in this process also goes to this
                // server.
                HttpRequest.LogUrl = server.BaseUrl + "log.php";
                await HttpRequest.PostJsonAsync(new Dictionary<string, string> { { "action", "Launcher_Init" } });

                // TestServer stores the content type, a newline, then the body. Splitting at the
                // first newline separates the two.
                string[] received = server.Received["log.php"].Split(new[] { '\n' }, 2);
                Assert.StartsWith("application/json", received[0]);
                JsonData json = JsonMapper.ToObject(received[1]);
                // One dictionary entry in gives one member out: the data is sent as a single flat
                // object.
                Assert.Equal(1, json.Count);
                Assert.Equal("Launcher_Init", (string)json["action"]);
            }
        }

        [Fact]
        public async Task DownloaderSavesEveryFileAndReportsOnTheDispatcherThread()
        {
            // The large file needs more than one 81920-byte buffer. The folder name and the spaces
            // test per-segment escaping and nested directory creation.
            var files = new Dictionary<string, byte[]>
            {
                { "Survival.exe", MakeBytes(200000, 1) },
                { "Data/level 1.pak", MakeBytes(3000, 2) },
                { "read me.txt", MakeBytes(10, 3) },
            };
            using (var server = new TestServer(files))
            {
                // retryCount 0 means one try per file. totalBytes is the exact sum, 200000 + 3000
                // + 10 = 203010.
                Run run = await Download(server, files.Keys.ToList(), files.Values.Sum(f => f.Length), retryCount: 0);

                Assert.True(run.AllSuccess);
                Assert.Empty(run.FailedFiles);
                Assert.True(run.AllOnDispatcherThread);
                // The last progress post carries the final total because ReportProgress posts
                // under its lock, in the order of the totals.
                Assert.Equal(files.Values.Sum(f => (long)f.Length), run.Progress.Last());
                foreach (var file in files)
                {
                    Assert.Equal(file.Value, run.Saved[file.Key]);
                    Assert.Equal(Path.Combine(run.BackupPath, file.Key), run.FileResults[file.Key]);
                }
            }
        }

        [Fact]
        public async Task DownloaderRetriesFailedFilesAndTakesBackTheirBytes()
        {
            var files = new Dictionary<string, byte[]>
            {
                { "good.bin", MakeBytes(5000, 4) },
                { "cut.bin", MakeBytes(400000, 5) },
            };
            using (var server = new TestServer(files))
            {
                // On the first request, cut.bin sends 200000 of its 400000 bytes and then aborts,
                // so only its second try can succeed.
                server.CutFirstTry.Add("cut.bin");
                var names = new List<string> { "good.bin", "missing.bin", "cut.bin" };
                // 405000 is good.bin plus cut.bin, and missing.bin adds no bytes. The final total
                // matches only if the bytes of the cut try were subtracted again.
                Run run = await Download(server, names, 405000, retryCount: 2);

                Assert.False(run.AllSuccess);
                Assert.Equal(new[] { "missing.bin" }, run.FailedFiles);
                // retryCount 2 gives 1 + 2 = 3 requests for a file that always answers 404.
                // cut.bin succeeds on its second request, so it gets only 2.
                Assert.Equal(3, server.Hits["missing.bin"]);
                Assert.Equal(2, server.Hits["cut.bin"]);
                // Null because the onFileComplete handler in Download keeps savedPath only when
                // success is true.
                Assert.Null(run.FileResults["missing.bin"]);
                Assert.Equal(405000, run.Progress.Last());
                Assert.Equal(files["good.bin"], run.Saved["good.bin"]);
                Assert.Equal(files["cut.bin"], run.Saved["cut.bin"]);
            }
        }

        /// <summary>
        /// Written by the callbacks on the dispatcher thread and read only after onComplete has
        /// run.
        /// </summary>
        private class Run
        {
            public string BackupPath;
            public bool AllSuccess;
            public List<string> FailedFiles;
            /// <summary>
            /// Starts true and is ANDed by every callback. One callback off the dispatcher thread,
            /// or with inconsistent arguments, makes it false for the rest of the run.
            /// </summary>
            public bool AllOnDispatcherThread = true;
            public List<long> Progress = new List<long>();
            /// <summary>Each file's saved path, or null when it failed.</summary>
            public Dictionary<string, string> FileResults = new Dictionary<string, string>();
            public Dictionary<string, byte[]> Saved = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Runs one download with two slots and waits up to 60 seconds for onComplete. It then
        /// copies each saved file into Run before the finally deletes the unique temporary folder.
        /// </summary>
        private static async Task<Run> Download(TestServer server, List<string> names, long totalBytes, int retryCount)
        {
            var run = new Run { BackupPath = Path.Combine(Path.GetTempPath(), "launcher_test_" + Guid.NewGuid().ToString("N")) };
            var done = new TaskCompletionSource<bool>();
            var downloader = new MultiThreadDownloader(WindowDispatcher.Value, maxConcurrent: 2, retryCount: retryCount, backupPath: run.BackupPath);
            downloader.CdnBaseUrl = server.BaseUrl;
            try
            {
                downloader.DownloadFiles(names, totalBytes,
                    (downloaded, total) =>
                    {
                        // Also checks that each progress post passes the caller's totalBytes
                        // unchanged.
                        run.AllOnDispatcherThread &= Thread.CurrentThread == dispatcherThread && total == totalBytes;
                        run.Progress.Add(downloaded);
                    },
                    (allSuccess, failedFiles) =>
                    {
                        run.AllOnDispatcherThread &= Thread.CurrentThread == dispatcherThread;
                        run.AllSuccess = allSuccess;
                        run.FailedFiles = failedFiles;
                        done.SetResult(true);
                    },
                    (fileName, success, error, savedPath) =>
                    {
                        // success and a null error must agree for every file.
                        run.AllOnDispatcherThread &= Thread.CurrentThread == dispatcherThread && success == (error == null);
                        run.FileResults[fileName] = success ? savedPath : null;
                    });
                // On timeout WhenAny returns the delay task, so the test fails here instead of
                // hanging.
                Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(60000)));
                // Each onFileComplete is posted before onComplete at the same priority, so every
                // file's result has arrived by now.
                Assert.Equal(names.Count, run.FileResults.Count);
                // Only files that exist are read. A 404 throws before any file is created, so
                // missing.bin leaves no entry in Saved.
                foreach (string name in names.Where(n => File.Exists(Path.Combine(run.BackupPath, n))))
                {
                    run.Saved[name] = File.ReadAllBytes(Path.Combine(run.BackupPath, name));
                }
                return run;
            }
            finally
            {
                // Runs even when an assertion above fails, so no temporary folder is left behind.
                if (Directory.Exists(run.BackupPath)) Directory.Delete(run.BackupPath, true);
            }
        }

        private static byte[] MakeBytes(int length, int seed)
        {
            var bytes = new byte[length];
            // A fixed seed gives the same bytes on every run, and different seeds make the files
            // differ from each other.
            new Random(seed).NextBytes(bytes);
            return bytes;
        }
    }
}
