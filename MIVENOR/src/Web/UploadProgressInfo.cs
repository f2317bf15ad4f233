namespace MIVENOR.Web
{
    /// <summary>
    /// Structure to pass progress informations to client User Interface
    /// </summary>
    public class UploadProgressInfo
    {
        public string Message { get; set; }
        /// <summary>
        /// Percent holds whole numbers; nothing here limits its range.
        /// </summary>
        public int Percent { get; set; }
        public bool Errored { get; set; }
    }
}
