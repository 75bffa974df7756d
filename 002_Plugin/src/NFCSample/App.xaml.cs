using DevExpress.XamarinForms.Editors;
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
        }

        protected override void OnResume()
        {
        }
    }
}
