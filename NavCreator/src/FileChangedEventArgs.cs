namespace NavCreator
{
    /// <summary>
    /// Carries one file's tag change, with the tag values before and after.
    /// </summary>
    public class FileTagChangedEventArgs : System.EventArgs
    {
        public string FileName { get; private set; }
        public string OldTag { get; private set; }
        public string NewTag { get; private set; }
        public FileTagChangedEventArgs(string fileName, string oldTag, string newTag)
        {
            FileName = fileName;
            OldTag = oldTag;
            NewTag = newTag;
        }
    }
    /// <summary>
    /// EventArgs for FileChanged event
    /// </summary>
    public class FileChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// The Filename
        /// </summary>
        public string FileName { get; private set; }
        /// <summary>
        /// Is the file tagged for immediate deletion?
        /// </summary>
        public bool IsTagged { get; private set; }

        /// <summary>
        /// isTagged defaults to false, so a plain change notice does not mark the file for
        /// deletion.
        /// </summary>
        public FileChangedEventArgs(string fileName, bool isTagged = false)
        {
            FileName = fileName;
            IsTagged = isTagged;
        }
    }
}
