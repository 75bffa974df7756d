// Stand-in for the Android launcher, the screen, the terminal's trigger and the camera: it starts
// MainActivity as Android does, prints the visible page, and plays each command read from
// standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using NFCSample.Droid;
using Symbol.XamarinEMDK.Barcode;
using Xamarin.Forms;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Launcher
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // On a device, Build.MANUFACTURER is fixed by the system; here it comes from the first
            // argument.
            Build.Manufacturer = args.Length > 0 ? args[0] : "Zebra Technologies";
            var instrumentation = new Instrumentation();
            var activity = new MainActivity();
            // Only OnCreate and OnResume are driven, whereas Android also calls OnStart between
            // them.
            instrumentation.CallActivityOnCreate(activity, null);
            instrumentation.CallActivityOnResume(activity);
            Print();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                var text = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1) : "";
                var labelType = words.Length > 1 ? ScanDataCollection.LabelType.ValueOf(words[1]) : null;
                switch (words.FirstOrDefault())
                {
                    case "scan" when labelType != null:
                        Scanner.Device.Pull(new ScanDataCollection.ScanData(labelType, words.Length > 2 ? words[2] : null));
                        break;
                    case "camera" when text != "":
                        var frame = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = { Width = 300, Height = 300, Hints = { [EncodeHintType.CHARACTER_SET] = "UTF-8" } } }.Write(text);
                        Visible().OfType<ZXingScannerView>().FirstOrDefault()?.OnFrame(frame.Pixels, frame.Width, frame.Height);
                        break;
                    case "tap" when text != "":
                        ((IButtonController)Visible().OfType<Button>().FirstOrDefault(button => button.Text == text))?.SendClicked();
                        break;
                    case "pause" when text == "":
                        instrumentation.CallActivityOnPause(activity);
                        break;
                    case "resume" when text == "":
                        instrumentation.CallActivityOnResume(activity);
                        break;
                    default:
                        Console.WriteLine("usage: scan TYPE [DATA] | camera TEXT | tap TEXT | pause | resume");
                        continue;
                }
                Print();
            }
        }

        /// <summary>
        /// The top modal page, else the main page, with all it holds.
        /// </summary>
        private static IEnumerable<Element> Visible()
        {
            var page = Xamarin.Forms.Application.Current.MainPage;
            return Walk(page.Navigation.ModalStack.LastOrDefault() ?? page);
        }

        private static IEnumerable<Element> Walk(Element element) => ((IElementController)element).LogicalChildren.SelectMany(Walk).Prepend(element);

        private static void Print()
        {
            Console.WriteLine("----");
            foreach (var element in Visible())
            {
                if (element is Label label)
                {
                    Console.WriteLine(label.Text);
                }
                else if (element is Button button)
                {
                    Console.WriteLine($"[{button.Text}]");
                }
            }
        }
    }
}
