namespace MIVENOR.Web
{
    //! Archive format of a package that DownloadManager installs
    public enum ZipFormat
    {
        Zip,
        SevenZip
    }
}
