/*
 * Registered with the Xamarin.Forms dependency service as the Android IBarcodeReaderService, it
 * creates a ZebraTerminal only on matching manufacturers and re-raises its scans on the UI thread;
 * elsewhere terminal stays null, so Pause and Resume do nothing and BarcodeRead never fires.
 */
using Android.OS;
using Plugin.NFC.Sample;

[assembly: Xamarin.Forms.Dependency(typeof(NFCSample.Droid.BarcodeReaderService))]

namespace NFCSample.Droid
{

    public class BarcodeReaderService : Java.Lang.Object, IBarcodeReaderService
    {
        protected virtual void OnBarcodeRead(Barcode barcode)
        {
            BarcodeRead?.Invoke(barcode);
        }
        public event BarcodeReadDelegate BarcodeRead;

        private ZebraTerminal terminal { get; set; }

        private void terminal_BarcodeRead(Barcode barcode)
        {
            // Handlers of BarcodeRead therefore run on the main thread and may update Forms UI.
            global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                OnBarcodeRead(barcode);
            });
        }


        public void Pause()
        {
            terminal?.Pause();
        }

        public void Resume()
        {
            terminal?.Resume();
        }

        public BarcodeReaderService()
        {
            // Contains is a case-sensitive substring test on the manufacturer string.
            if (Build.Manufacturer.Contains("Zebra Technologies") || Build.Manufacturer.Contains("Motorola Solutions"))
            {
                terminal = new ZebraTerminal();
                terminal.BarcodeRead += terminal_BarcodeRead;
            }

        }


    }
}
