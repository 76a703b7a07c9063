namespace DeckBuilder
{
    /// <summary>
    /// The folders are relative to the program's working folder. The tools are the community
    /// command-line tools that FileUtil starts, found beside the program or on PATH.
    /// </summary>
    public class Const
    {
        public const string TempPath = "Temp";
        public const string CardsPath = "Cards";
        public const string IllustrationsPath = "Illustrations";

        public const string UnpackExe = "Gibbed.Duels.Unpack.exe";
        public const string PackExe = "Gibbed.Duels.Pack.exe";
        public const string TdxConvertExe = "Gibbed.Duels.TdxConvert.exe";

        /// <summary>
        /// Formatted with the image name, MANA_W to MANA_G, into a pack URI of this assembly.
        /// </summary>
        public const string ManaPng = "pack://application:,,,/DeckBuilder;component/Images/{0}.png";
    }
}
