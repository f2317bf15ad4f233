namespace MIVENOR.Web
{
    /// <summary>
    /// Structure to pass progress informations to client User Interface
    /// </summary>
    public class DownloadProgressInfo
    {
        public string Message { get; set; }
        public long Number { get; set; }
        public long Total { get; set; }
        /// <summary>
        /// Completed and Errored are separate flags, so a client checks both.
        /// </summary>
        public bool Completed { get; set; }
        public bool Errored { get; set; }
        public string LocalFile { get; set; }
    }
}
