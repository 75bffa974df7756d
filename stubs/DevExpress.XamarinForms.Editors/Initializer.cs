// Stand-in for DevExpress.XamarinForms.Editors, which is not served here. The app uses none of
// its editors, so there is nothing to prepare.
namespace DevExpress.XamarinForms.Editors
{
    public static class Initializer
    {
        public static void Init()
        {
        }
    }
}
