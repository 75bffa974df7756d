/*
 * Modal page: on the first scan result it stops scanning, closes itself on the main thread, then
 * hands the result text to the constructor's callback; its button closes it without a result.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Plugin.NFC.Sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page1 : ContentPage
    {
        private Action<string> scanned;

        public Page1(Action<string> scanned)
        {
            InitializeComponent();
            this.scanned = scanned;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private async void scanView_OnScanResult(Result result)
        {
            scanView.IsScanning = false;

            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopModalAsync();
                // Runs only after the pop completes; a null callback is skipped.
                scanned?.Invoke(result.Text);
            });
        }
    }
}
