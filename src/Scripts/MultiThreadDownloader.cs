using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Launcher.Scripts
{
    /// <summary>
    /// Downloads files from the CDN into the backup folder, several at a time, retrying failed
    /// files. Every callback runs on the dispatcher's thread.
    /// </summary>
    public class MultiThreadDownloader
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly Dispatcher dispatcher;
        private readonly int maxConcurrent;
        private readonly int retryCount;
        private readonly string backupPath;

        private readonly object progressLock = new object();
        private long downloadedBytes;

        /// <summary>
        /// Ends with '/'; each file's relative name is appended to it.
        /// </summary>
        public string CdnBaseUrl { get; set; }

        public MultiThreadDownloader(Dispatcher dispatcher, int maxConcurrent, int retryCount, string backupPath)
        {
            this.dispatcher = dispatcher;
            this.maxConcurrent = maxConcurrent;
            this.retryCount = retryCount;
            this.backupPath = backupPath;
        }

        /// <summary>
        /// Returns at once. onProgress(downloaded, totalBytes) follows the bytes, onFileComplete
        /// (name, success, error, saved path) ends each file, and onComplete(allSuccess, failed
        /// names) comes last.
        /// </summary>
        public void DownloadFiles(List<string> fileNames, long totalBytes, Action<long, long> onProgress,
            Action<bool, List<string>> onComplete, Action<string, bool, string, string> onFileComplete)
        {
            Task.Run(async () =>
            {
                var failedFiles = new List<string>();
                using (var slots = new SemaphoreSlim(maxConcurrent))
                {
                    await Task.WhenAll(fileNames.Select(async fileName =>
                    {
                        await slots.WaitAsync();
                        try
                        {
                            string savedPath = Path.Combine(backupPath, fileName);
                            string error = await DownloadWithRetryAsync(fileName, savedPath, totalBytes, onProgress);
                            if (error != null)
                            {
                                lock (failedFiles) failedFiles.Add(fileName);
                            }
                            Post(() => onFileComplete?.Invoke(fileName, error == null, error, savedPath));
                        }
                        finally
                        {
                            slots.Release();
                        }
                    }));
                }
                Post(() => onComplete?.Invoke(failedFiles.Count == 0, failedFiles));
            });
        }

        /// <summary>
        /// Tries once and then up to retryCount more times. Returns null on success, else the
        /// last error message.
        /// </summary>
        private async Task<string> DownloadWithRetryAsync(string fileName, string savedPath, long totalBytes, Action<long, long> onProgress)
        {
            string url = CdnBaseUrl + string.Join("/", fileName.Split('/').Select(Uri.EscapeDataString));
            string error = null;
            for (int attempt = 0; attempt <= retryCount; attempt++)
            {
                long attemptBytes = 0;
                try
                {
                    using (HttpResponseMessage response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                        Directory.CreateDirectory(Path.GetDirectoryName(savedPath));
                        using (Stream source = await response.Content.ReadAsStreamAsync())
                        using (var target = new FileStream(savedPath, FileMode.Create, FileAccess.Write))
                        {
                            byte[] buffer = new byte[81920];
                            int read;
                            while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            {
                                await target.WriteAsync(buffer, 0, read);
                                attemptBytes += read;
                                ReportProgress(read, totalBytes, onProgress);
                            }
                        }
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    // The bytes of a failed try are downloaded again by the next one.
                    ReportProgress(-attemptBytes, totalBytes, onProgress);
                    error = ex.Message;
                }
            }
            return error;
        }

        private void ReportProgress(long bytes, long totalBytes, Action<long, long> onProgress)
        {
            // Posting inside the lock keeps the callbacks in the order of the totals.
            lock (progressLock)
            {
                downloadedBytes += bytes;
                long downloaded = downloadedBytes;
                Post(() => onProgress?.Invoke(downloaded, totalBytes));
            }
        }

        private void Post(Action action)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }
    }
}
