namespace Plugin.NFC.Sample
{
    public delegate void BarcodeReadDelegate(Barcode barcode);

    /// <summary>
    /// Čtečka čárových kódů terminálu, kterou poskytuje platforma přes DependencyService
    /// </summary>
    public interface IBarcodeReaderService
    {
        event BarcodeReadDelegate BarcodeRead;

        void Pause();

        void Resume();
    }
}
