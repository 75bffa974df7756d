namespace Plugin.NFC.Sample
{
    /// <summary>
    /// Plain value type; copies carry their own property values, and BarCodeTypeName may be null
    /// while BarcodeType still holds a known value.
    /// </summary>
    public struct Barcode
    {
        /// <summary>
        /// Obsah naskenovaného čárového kódu
        /// </summary>
        public string CodeRaw { get; set; }
        /// <summary>
        /// Obsah naskenovaného čárového kódu
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Typ naskenovaného čárové kódy - known type
        /// </summary>
        public BarcodeEnum BarcodeType { get; set; }

        /// <summary>
        /// Název typu naskenovaného čárového kódu, může být null
        /// </summary>
        public string BarCodeTypeName { get; set; }

        /// <summary>
        /// Známý typ naskenovaného čárového kódu
        /// </summary>
        public enum BarcodeEnum
        {
            EAN,
            QRCode,
            /// <summary>
            /// Catch-all for every symbology that is neither EAN nor QR code.
            /// </summary>
            Another
        }


    }
}
