// Stand-in for ZXing.Net.Mobile.Forms, which is not served here: the view stands for the camera
// preview. Its device side, OnFrame, takes what the camera sees and decodes it with ZXing.Net.
using System;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public event Action<Result> OnScanResult;

        public bool IsScanning { get; set; }

        /// <summary>
        /// A camera frame of 32-bit BGRA pixels; a code found while scanning is reported.
        /// </summary>
        public void OnFrame(byte[] pixels, int width, int height)
        {
            if (!IsScanning)
            {
                return;
            }
            var source = new RGBLuminanceSource(pixels, width, height, RGBLuminanceSource.BitmapFormat.BGRA32);
            var result = new BarcodeReaderGeneric().Decode(source);
            if (result != null)
            {
                OnScanResult?.Invoke(result);
            }
        }
    }
}
