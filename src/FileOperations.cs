using System.Collections.Generic;

namespace Launcher
{
    /// <summary>
    /// As a struct, a default instance has Percentage 0 and a null Message.
    /// </summary>
    public struct FileOperationProgress
    {
        public double Percentage { get; set; }
        public string Message { get; set; }
    }

    public class DownloadInfo
    {
        public string filename;
        public string md5;
        public long size;
    }

    public class UpdateActions
    {
        /// <summary>
        /// Both lists start empty rather than null, so items can be added without a null check.
        /// </summary>
        public List<DownloadInfo> FilesToDownload { get; set; } = new List<DownloadInfo>();
        public List<string> FilesToDelete { get; set; } = new List<string>();
    }
}
