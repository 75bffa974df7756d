/*
 * Drives the app end to end, starting MainActivity through Instrumentation as the launcher does.
 * It then plays the terminal trigger with Scanner.Device.Pull, camera frames with
 * ZXingScannerView.OnFrame, and taps with SendClicked. Results are read back from the main page's
 * single label. Codes arrive only through the app's own wiring: the shared DependencyService
 * reader, the page's Code binding and the modal camera page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using NFCSample.Droid;
using Plugin.NFC.Sample;
using Symbol.XamarinEMDK.Barcode;
using Xamarin.Forms;
using Xunit;
using ZXing;
using ZXing.Net.Mobile.Forms;
using LabelType = Symbol.XamarinEMDK.Barcode.ScanDataCollection.LabelType;
using ScanData = Symbol.XamarinEMDK.Barcode.ScanDataCollection.ScanData;

namespace NFCSample.Tests
{
    /// <summary>
    /// Tests of the app through MainActivity as the host starts it. They share the process's static
    /// state (DependencyService, Build.Manufacturer, the device's scanner), so they run one at a time
    /// in this one class.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// xUnit builds a new AppTests for each test, so each test gets its own activity, while
        /// static state stays shared.
        /// </summary>
        private readonly Instrumentation instrumentation = new Instrumentation();
        private readonly MainActivity activity = new MainActivity();

        private MyMainPage Start()
        {
            // This is reset because AnotherMakerHasNoTerminal leaves the shared static on another
            // maker, and the tests expect terminal reads only under this one.
            Build.Manufacturer = "Zebra Technologies";
            instrumentation.CallActivityOnCreate(activity, null);
            instrumentation.CallActivityOnResume(activity);
            return (MyMainPage)Xamarin.Forms.Application.Current.MainPage;
        }

        /// <summary>
        /// Single pins the layout: the content must be a StackLayout with exactly one Label, whose
        /// Text is null until a code arrives.
        /// </summary>
        private static string Shown(ContentPage page) => ((StackLayout)page.Content).Children.OfType<Label>().Single().Text;

        private static void Tap(ContentPage page) => ((IButtonController)((StackLayout)page.Content).Children.OfType<Button>().Single()).SendClicked();

        [Fact]
        public void StartShowsTheMainPageBoundToItself()
        {
            var page = Start();

            Assert.IsType<App>(Xamarin.Forms.Application.Current);
            Assert.Same(page, page.BindingContext);
        }

        [Fact]
        public void TerminalScansShowEachCodeInTurn()
        {
            var page = Start();
            var read = new List<Barcode>();
            DependencyService.Get<IBarcodeReaderService>().BarcodeRead += read.Add;

            // Pull is taken only by a pending read, which it then ends. The second label shows
            // only if the app puts a new read pending after the first.
            Scanner.Device.Pull(new ScanData(LabelType.Qrcode, "QR-1"));
            Assert.Equal("QR-1", Shown(page));
            // Decodes accepts Interleaved 2 of 5 only when it is enabled with 6 as Length1 or
            // Length2; otherwise this read fails and nothing shows.
            Scanner.Device.Pull(new ScanData(LabelType.I2of5, "123456"));
            Assert.Equal("123456", Shown(page));

            Assert.Equal(new[] { Barcode.BarcodeEnum.QRCode, Barcode.BarcodeEnum.Another }, read.Select(barcode => barcode.BarcodeType));
            Assert.Equal(new[] { "QRCODE", "I2OF5" }, read.Select(barcode => barcode.BarCodeTypeName));
            // DependencyService hands out one shared instance, so the handler is removed to keep
            // later reads out of this list.
            DependencyService.Get<IBarcodeReaderService>().BarcodeRead -= read.Add;
        }

        [Fact]
        public void NothingIsReadWhileTheAppSleeps()
        {
            var page = Start();

            instrumentation.CallActivityOnPause(activity);
            // Asleep, the label must keep its initial null, because Pull returns at once when no
            // read is pending.
            Scanner.Device.Pull(new ScanData(LabelType.Qrcode, "asleep"));
            Assert.Null(Shown(page));

            instrumentation.CallActivityOnResume(activity);
            Scanner.Device.Pull(new ScanData(LabelType.Qrcode, "awake"));
            Assert.Equal("awake", Shown(page));
        }

        [Fact]
        public void AFailedReadShowsNothingAndAThrowingSubscriberLosesNoLabel()
        {
            var page = Start();
            var arrived = new List<string>();
            BarcodeReadDelegate subscriber = barcode =>
            {
                arrived.Add(barcode.Code);
                if (arrived.Count == 1)
                {
                    throw new InvalidOperationException();
                }
            };
            var reader = DependencyService.Get<IBarcodeReaderService>();
            reader.BarcodeRead += subscriber;

            // Null data fails Decodes, so the read ends in Failure with no scan data, and no code
            // reaches the subscriber.
            Scanner.Device.Pull(new ScanData(LabelType.Ean13, null));
            Assert.Null(Shown(page));
            Assert.Empty(arrived);

            // Both labels decode in one read. The subscriber throws on the first code, yet both
            // codes must reach it, and the page must end on the last one.
            Scanner.Device.Pull(new ScanData(LabelType.Ean13, "5901234123457"), new ScanData(LabelType.Qrcode, "second"));
            // The subscriber is removed before the asserts, so a failing assert cannot leave it on
            // the shared service.
            reader.BarcodeRead -= subscriber;
            Assert.Equal(new[] { "5901234123457", "second" }, arrived);
            Assert.Equal("second", Shown(page));
        }

        [Fact]
        public void AnotherMakerHasNoTerminal()
        {
            Build.Manufacturer = "Honeywell";
            // The service is built directly under another maker: Pause and Resume must not throw,
            // and Pull must reach none of its subscribers.
            var reader = new BarcodeReaderService();
            var read = new List<Barcode>();
            reader.BarcodeRead += read.Add;

            reader.Pause();
            reader.Resume();
            Scanner.Device.Pull(new ScanData(LabelType.Qrcode, "unseen"));

            Assert.Empty(read);
        }

        [Fact]
        public void CameraScanClosesThePageAndShowsTheText()
        {
            var page = Start();
            Tap(page);
            var scanPage = (Page1)page.Navigation.ModalStack.Single();
            var view = scanPage.FindByName<ZXingScannerView>("scanView");
            Assert.True(view.IsScanning);

            // An all-white 100 by 100 frame, at 4 bytes a pixel, holds no code, so the camera page
            // stays open.
            view.OnFrame(Enumerable.Repeat((byte)255, 4 * 100 * 100).ToArray(), 100, 100);
            Assert.Single(page.Navigation.ModalStack);
            var frame = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = { Width = 200, Height = 200 } }.Write("camera");
            view.OnFrame(frame.Pixels, frame.Width, frame.Height);

            Assert.Empty(page.Navigation.ModalStack);
            Assert.False(view.IsScanning);
            Assert.Equal("camera", Shown(page));

            Tap(page);
            // A second visit closed through its own button must leave Code unchanged.
            Tap((Page1)page.Navigation.ModalStack.Single());
            Assert.Empty(page.Navigation.ModalStack);
            Assert.Equal("camera", Shown(page));
        }
    }
}
