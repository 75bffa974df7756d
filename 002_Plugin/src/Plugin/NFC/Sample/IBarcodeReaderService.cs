namespace Plugin.NFC.Sample
{
    public delegate void BarcodeReaDelegate(Barcode barcode);

    /// <summary>
    /// Čtečka čárových kódů terminálu, kterou poskytuje platforma přes DependencyService
    /// </summary>
    public interface IBarcodeReaderService
    {
        event BarcodeReaDelegate BarcodeRead;

        void Pause();

        void Resume();
    }
}
