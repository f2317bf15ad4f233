/*
 * Constants shared by the code that writes project settings and the code that reads them back.
 * Renaming one changes the names written to new files and stops older files from matching.
 */
namespace MIVENOR
{
    /// <summary>
    /// Section and key names of the project and tag list files, as LoadNotation and
    /// LoadProjectInfo read them back.
    /// </summary>
    public static class Strings
    {
        public const string StInfo = "Info";
        public const string StStyle = "Style";
        public const string StSystem = "System";

        /// <summary>
        /// Each key is named like a settings control in NavigatorBuilder. For example,
        /// StShortDistance pairs with nudShortDistance, whose designer default is 20, and
        /// StUseHairpins pairs with chkUseHairpins.
        /// </summary>
        public const string StAudioEngineCompensation = "AudioEngineCompensation";
        public const string StRandomize = "Randomize";
        public const string StDistancesRounding = "DistancesRounding";
        public const string StOpensTightens = "OpensTightens";
        public const string StLinksStyle = "LinksStyle";
        public const string StImmediately = "Immediately";
        public const string StMaxImplementedDistance = "MaxImplementedDistance";
        public const string StZeroDistance = "ZeroDistance";
        public const string StShortDistance = "ShortDistance";
        public const string StMediumDistance = "MediumDistance";
        public const string StLongDistance = "LongDistance";
        public const string StHardestValue = "HardestValue";
        public const string StEasiestValue = "EasiestValue";
        public const string StCornersClassification = "CornersClassification";
        public const string StUseHairpins = "UseHairpins";
        public const string StUseSquares = "UseSquares";
        public const string StUseSlights = "UseSlights";
    }
}
