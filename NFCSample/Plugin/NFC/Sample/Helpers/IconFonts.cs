/*
 * Named string constants, each two escaped UTF-16 code units, letting other code refer to these
 * characters by name rather than raw escapes.
 */
namespace Plugin.NFC.Sample.Helpers
{
    public class IconFonts
    {
        public const string WifiOff = "\uDB81\uDDAA";
        public const string WifiStrengthOffOutline = "\uDB82\uDD2E";
        public const string DatabaseSettings = "\uDB83\uDD01";
        public const string Cog = "\uDB81\uDC93";
        public const string Wrench = "\uDB81\uDDB7";
        public const string BarcodeScan = "\uDB80\uDC72";
        public const string QrcodeScan = "\uDB81\uDC33";
    }
}
