/*
 * Starts the app with a main page bound to itself, and pauses or resumes any registered barcode
 * reader service as the app sleeps and wakes.
 */
using DevExpress.XamarinForms.Editors;
using Plugin.NFC.Sample;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NFCSample
{
    public partial class App : Application
    {
        public App()
        {
            // Prepare editor controls before loading XAML.
            Initializer.Init();
            InitializeComponent();

            MainPage = new MyMainPage();
            // The page binds to its own properties.
            MainPage.BindingContext = MainPage;
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // The null-conditional call skips the pause when no IBarcodeReaderService
            // implementation is registered.
            DependencyService.Get<IBarcodeReaderService>()?.Pause();
        }

        protected override void OnResume()
        {
            DependencyService.Get<IBarcodeReaderService>()?.Resume();
        }
    }
}
