/*
 * Drives the device's default Zebra EMDK scanner and raises each successfully decoded label as a
 * Barcode through BarcodeRead. The constructor registers this object as the EMDK listener, and
 * EMDK hands back the manager through OnOpened, which then calls InitScanner to take the default
 * scanner, subscribe its Data and Status events and enable it. Every Idle status reapplies
 * Interleaved 2 of 5 settings and submits a new read, so reads keep re-arming, while scanner_Data
 * forwards each decoded label. Pause and Resume only toggle the scanner; DeinitScanner releases
 * the barcode feature, and OnClosed or Dispose release the manager itself.
 */
using Android.App;
using Android.Content;
using Plugin.NFC.Sample;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace NFCSample.Droid
{
    public class ZebraTerminal : Java.Lang.Object, EMDKManager.IEMDKListener
    {
        /// <summary>
        /// Null until OnOpened runs and again after OnClosed or Dispose, which makes InitScanner
        /// and DeinitScanner do nothing in those windows.
        /// </summary>
        private EMDKManager emdkManager;
        /// <summary>
        /// A non-null value is also what InitScanner checks to avoid acquiring the feature twice.
        /// </summary>
        private BarcodeManager barcodeManager;
        /// <summary>
        /// Null until InitScanner finds a default device, so Pause and Resume before then do
        /// nothing.
        /// </summary>
        private Scanner scanner;
        private string statusView;       
        private string dataView;

        /// <summary>
        /// Called from the scanner's Data handler, not from the UI thread.
        /// </summary>
        protected virtual void OnBarcodeRead(Barcode barcode)
        {
            BarcodeRead?.Invoke(barcode);
        }
        public event BarcodeReadDelegate BarcodeRead;

        /// <summary>
        /// The manager is nulled after release, so a later OnClosed does not release it again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (emdkManager != null)
            {
                emdkManager.Release();
                emdkManager = null;
            }
        }


        public ZebraTerminal()
        {
            // No scanner exists when the constructor returns; setup continues in OnOpened.
            EMDKManager.GetEMDKManager(global::Android.App.Application.Context, this);
        }

        /// <summary>
        /// Nulling the manager here stops later InitScanner or DeinitScanner calls from touching a
        /// released manager.
        /// </summary>
        public void OnClosed()
        {
            if (emdkManager != null)
            {

                // Clean up the objects created by EMDK manager
                emdkManager.Release();
                emdkManager = null;
            }
        }


        public void OnOpened(EMDKManager p0)
        {
            // Instance EMDK manager once the EMDK app has opened
            this.emdkManager = p0;
            InitScanner();
        }

        private void displaydata(ScanDataCollection.ScanData data)
        {
            try
            {

                // Any label type other than QR code is reported as Another. Exceptions are
                // swallowed, so a failing subscriber cannot abort the loop over the remaining
                // labels.
                OnBarcodeRead(new Barcode()
                {
                    BarCodeTypeName = data.LabelType?.ToString(),
                    BarcodeType = data.LabelType == ScanDataCollection.LabelType.Qrcode ? Barcode.BarcodeEnum.QRCode : Barcode.BarcodeEnum.Another,
                    Code = data.Data
                });
            }
            catch (Exception ex)
            {

            }

        }

        private void scanner_Status(object sender, Scanner.StatusEventArgs e)
        {
            string text = "";

            // P0 carries the scanner's new state.
            var state = e.P0.State;  
            if (state == StatusData.ScannerStates.Idle)
            {
                text = "Scanner is idle and ready to submit read.";
                try
                {
                    // Checking IsReadPending keeps a repeated Idle notice from submitting a second
                    // read on top of one still pending.
                    if (scanner.IsEnabled && !scanner.IsReadPending)
                    {
                        // Configure the scanner settings
                        ScannerConfig scannerConfig = scanner.GetConfig();
                        // The decoder settings are reapplied before every read, not only once at
                        // start-up.
                        scannerConfig.DecoderParams.I2of5.Enabled = true;
                        // Set Febraban to False
                        scannerConfig.DecoderParams.I2of5.Febraban = false;
                        // Set check digit to NO
                        scannerConfig.DecoderParams.I2of5.VerifyCheckDigit = ScannerConfig.CheckDigitType.No;
                        // Set lengths - discreet lengths 6 and 16
                        scannerConfig.DecoderParams.I2of5.Length1 = 6;
                        scannerConfig.DecoderParams.I2of5.Length2 = 16;
                        // Set Redundancy to TRUE
                        scannerConfig.DecoderParams.I2of5.Redundancy = true;
                        scannerConfig.DecoderParams.I2of5.ReportCheckDigit = false;
                        scannerConfig.DecoderParams.I2of5.SecurityLevel = ScannerConfig.SecurityLevel.Level0;
                        // Set I2OF5_CONVERT_TO_EAN_13 - Convert 14 digits to EAN 13 - FALSE
                        scannerConfig.DecoderParams.I2of5.ConvertToEan13 = false;
                        // Set Reduced Quiet Zone - Disabled
                        scannerConfig.DecoderParams.I2of5.ReducedQuietZone = false;

                        // The config is set before Read so that the read uses these decoder
                        // settings.
                        scanner.SetConfig(scannerConfig);
                        // Submit a new read.
                        scanner.Read();
                    }
                }
                catch (Symbol.XamarinEMDK.Barcode.ScannerException e1)
                {
                    // The exception text replaces the idle text; none of the later state checks
                    // match Idle, so it is what gets reported.
                    text = e1.Message;
                }
            }
            // The states are compared one by one; a state not listed here leaves the text empty.
            if (state == StatusData.ScannerStates.Waiting)
            {
                text = "Waiting for Trigger Press to scan";
            }
            if (state == StatusData.ScannerStates.Scanning)
            {
                text = "Scanning in progress...";
            }
            if (state == StatusData.ScannerStates.Disabled)
            {
                text = "Scanner disabled";
            }
            if (state == StatusData.ScannerStates.Error)
            {
                text = "Error occurred during scanning";
            }
            displayStatus(text);
        }

        private void displayStatus(string status)
        {
        }

        private void scanner_Data(object sender, Scanner.DataEventArgs e)
        {
            // Get scan data from event parameter
            ScanDataCollection scanData = e.P0;
            // A null collection or a non-success result is dropped without raising anything.
            if (scanData != null && scanData.Result == ScannerResults.Success)
            {
                IList<ScanDataCollection.ScanData> scanDataCollection = scanData.GetScanData();

                // One scan may hold several labels; each becomes its own Barcode, in collection
                // order.
                foreach (ScanDataCollection.ScanData data in scanDataCollection)
                {
                    displaydata(data);
                }
            }
        }

        internal void InitScanner()
        {
            // Once the barcode manager is held, repeated calls do nothing.
            if (this.emdkManager != null && this.barcodeManager == null)
            {
                try
                {
                    // Acquire the barcode manager resources
                    barcodeManager = (BarcodeManager)this.emdkManager.GetInstance(EMDKManager.FEATURE_TYPE.Barcode);
                    // Get default scanner defined on the device
                    scanner = barcodeManager.GetDevice(BarcodeManager.DeviceIdentifier.Default);
                    if (scanner != null)
                    {
                        // Handlers are attached before Enable so status changes that follow
                        // enabling reach scanner_Status.
                        scanner.Data += scanner_Data;
                        scanner.Status += scanner_Status;
                        scanner.Enable();
                    }
                    else
                    {
                        // Without a scanner, barcodeManager is still set, so InitScanner will not
                        // retry until DeinitScanner clears it.
                        displayStatus("Failed to enable scanner.\n");
                    }
                }
                catch (ScannerException e)
                {
                    displayStatus("Error: " + e.Message);
                }
                catch(Exception ex)
                {
                    displayStatus("Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Unsubscribes and disables the scanner, then releases the barcode feature and clears both
        /// fields so InitScanner can acquire them again.
        /// </summary>
        internal void DeinitScanner()
        {
            // De-initialize scanner
            if (emdkManager != null)
            {
                if (scanner != null)
                {
                    try
                    {
                        // Cancel the pending read.
                        scanner.Data -= scanner_Data;
                        scanner.Status-= scanner_Status;
                        // A ScannerException here is swallowed so the feature is still released
                        // below.
                        scanner.Disable();
                    }
                    catch (ScannerException)
                    {
                    }
                }

                // Release the barcode manager resources
                if (barcodeManager != null)
                {
                    // Only the barcode feature is released; the EMDK manager itself stays open.
                    emdkManager.Release(EMDKManager.FEATURE_TYPE.Barcode);
                }
                barcodeManager = null;
                scanner = null;
            }
        }

        /// <summary>
        /// Unlike DeinitScanner, this keeps the handlers and the barcode manager, so Resume only
        /// has to enable the scanner again.
        /// </summary>
        internal void Pause()
        {
            scanner?.Disable();
        }

        internal void Resume()
        {
            // Acquire the necessary resources
            scanner?.Enable();
        }
    }
}
