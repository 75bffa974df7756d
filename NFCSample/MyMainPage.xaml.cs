/*
 * Main page that shows the last barcode. Code is set by two sources: the platform's terminal
 * reader, taken from DependencyService in the constructor, and the camera page that Button_Clicked
 * pushes modally with a callback. Each set raises PropertyChanged so that bindings refresh.
 */
using System;
using Plugin.NFC.Sample;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NFCSample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyMainPage : ContentPage
    {
        private string code;

        public MyMainPage()
        {
            InitializeComponent();

            var reader = DependencyService.Get<IBarcodeReaderService>();
            // DependencyService.Get gives null when the platform registers no reader, and then
            // only the camera page can set Code.
            if (reader != null)
            {
                reader.BarcodeRead += barcode => Code = barcode.Code;
            }
        }

        /// <summary>
        /// Obsah posledního naskenovaného čárového kódu
        /// </summary>
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                OnPropertyChanged();
            }
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Page1(text => Code = text));
        }
    }
}
