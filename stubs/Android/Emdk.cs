// Stand-in for the Zebra EMDK service (Symbol.XamarinEMDK), which is not served here, and for the
// terminal's scanner. Scanner.Device is the device's one scanner; its Pull is the trigger pulled
// over labels, for the launcher and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Symbol.XamarinEMDK.Barcode;

namespace Symbol.XamarinEMDK
{
    public class EMDKManager
    {
        public interface IEMDKListener
        {
            void OnClosed();

            void OnOpened(EMDKManager p0);
        }

        public sealed class FEATURE_TYPE
        {
            public static readonly FEATURE_TYPE Barcode = new FEATURE_TYPE();
        }

        public static void GetEMDKManager(Context context, IEMDKListener listener)
        {
            // The listener is called at once, on the calling thread, with a new manager. The call
            // also returns nothing. EMDK instead returns an EMDKResults and calls OnOpened later,
            // once its service has bound.
            listener.OnOpened(new EMDKManager());
        }

        public object GetInstance(FEATURE_TYPE featureType) => new BarcodeManager();

        public void Release(FEATURE_TYPE featureType)
        {
            if (Scanner.Device.IsEnabled)
            {
                Scanner.Device.Disable();
            }
        }

        public void Release()
        {
            Release(FEATURE_TYPE.Barcode);
        }
    }
}

namespace Symbol.XamarinEMDK.Barcode
{
    public class BarcodeManager
    {
        public sealed class DeviceIdentifier
        {
            public static readonly DeviceIdentifier Default = new DeviceIdentifier();
        }

        /// <summary>
        /// The identifier is ignored: every call gives the one static Scanner.Device, whereas EMDK
        /// returns the scanner that the identifier names.
        /// </summary>
        public Scanner GetDevice(DeviceIdentifier deviceIdentifier) => Scanner.Device;
    }

    public class ScannerException(string message) : Exception(message);

    public sealed class ScannerResults
    {
        public static readonly ScannerResults Success = new ScannerResults(), Failure = new ScannerResults();
    }

    public class StatusData(StatusData.ScannerStates state)
    {
        public sealed class ScannerStates
        {
            public static readonly ScannerStates Idle = new ScannerStates(), Waiting = new ScannerStates(), Scanning = new ScannerStates(), Disabled = new ScannerStates(), Error = new ScannerStates();
        }

        public ScannerStates State { get; } = state;
    }

    public class ScanDataCollection(ScannerResults result, IList<ScanDataCollection.ScanData> scanData)
    {
        public sealed class LabelType
        {
            private static readonly Dictionary<string, LabelType> names = new Dictionary<string, LabelType>();

            public static readonly LabelType Qrcode = new LabelType("QRCODE"), I2of5 = new LabelType("I2OF5"), Ean13 = new LabelType("EAN13"), Ean8 = new LabelType("EAN8"), Code128 = new LabelType("CODE128"), Datamatrix = new LabelType("DATAMATRIX");

            private readonly string name;

            private LabelType(string name)
            {
                this.name = name;
                names[name] = this;
            }

            /// <summary>
            /// The label type of that name, or null.
            /// </summary>
            public static LabelType ValueOf(string name) => names.GetValueOrDefault(name);

            public override string ToString() => name;
        }

        /// <summary>
        /// A label under the scanner; null data stands for a label that cannot be read.
        /// </summary>
        public class ScanData(LabelType labelType, string data)
        {
            public LabelType LabelType { get; } = labelType;

            public string Data { get; } = data;
        }

        public ScannerResults Result { get; } = result;

        public IList<ScanData> GetScanData() => scanData;
    }

    public class ScannerConfig
    {
        public sealed class CheckDigitType
        {
            public static readonly CheckDigitType No = new CheckDigitType();
        }

        public sealed class SecurityLevel
        {
            public static readonly SecurityLevel Level0 = new SecurityLevel();
        }

        public class I2of5Decoder
        {
            public bool Enabled, Febraban, Redundancy, ReportCheckDigit, ConvertToEan13, ReducedQuietZone;
            public int Length1, Length2;
            public CheckDigitType VerifyCheckDigit;
            public SecurityLevel SecurityLevel;

            internal I2of5Decoder Copy() => (I2of5Decoder)MemberwiseClone();
        }

        public class DecoderParameters
        {
            public I2of5Decoder I2of5 = new I2of5Decoder();
        }

        public DecoderParameters DecoderParams = new DecoderParameters();

        internal ScannerConfig Copy() => new ScannerConfig { DecoderParams = { I2of5 = DecoderParams.I2of5.Copy() } };

        /// <summary>
        /// Interleaved 2 of 5 is read only when enabled and only in its two discrete lengths.
        /// </summary>
        internal bool Decodes(ScanDataCollection.ScanData label) => label.Data != null
            && (label.LabelType != ScanDataCollection.LabelType.I2of5 || DecoderParams.I2of5.Enabled && (label.Data.Length == DecoderParams.I2of5.Length1 || label.Data.Length == DecoderParams.I2of5.Length2));
    }

    public class Scanner
    {
        public class DataEventArgs(ScanDataCollection p0) : EventArgs
        {
            public ScanDataCollection P0 { get; } = p0;
        }

        public class StatusEventArgs(StatusData p0) : EventArgs
        {
            public StatusData P0 { get; } = p0;
        }

        public static Scanner Device { get; } = new Scanner();

        private ScannerConfig config = new ScannerConfig();
        // The config that the pending read decodes with; null while no read is pending.
        private ScannerConfig readConfig;

        private Scanner()
        {
        }

        public event EventHandler<DataEventArgs> Data;

        public event EventHandler<StatusEventArgs> Status;

        public bool IsEnabled { get; private set; }

        public bool IsReadPending => readConfig != null;

        public ScannerConfig GetConfig() => config.Copy();

        public void SetConfig(ScannerConfig scannerConfig)
        {
            config = scannerConfig.Copy();
        }

        public void Enable()
        {
            IsEnabled = true;
            OnStatus(StatusData.ScannerStates.Idle);
        }

        public void Disable()
        {
            IsEnabled = false;
            readConfig = null;
            OnStatus(StatusData.ScannerStates.Disabled);
        }

        public void Read()
        {
            if (!IsEnabled || IsReadPending)
            {
                throw new ScannerException(IsEnabled ? "A read is already pending." : "The scanner is disabled.");
            }
            readConfig = config;
            OnStatus(StatusData.ScannerStates.Waiting);
        }

        /// <summary>
        /// The trigger pulled over these labels: only a pending read scans them, and it ends with
        /// all of them read, or with a failure when any cannot be read.
        /// </summary>
        public void Pull(params ScanDataCollection.ScanData[] labels)
        {
            if (!IsReadPending)
            {
                return;
            }
            OnStatus(StatusData.ScannerStates.Scanning);
            var read = labels.All(readConfig.Decodes);
            readConfig = null;
            var scanData = read ? labels : new ScanDataCollection.ScanData[0];
            Data?.Invoke(this, new DataEventArgs(new ScanDataCollection(read ? ScannerResults.Success : ScannerResults.Failure, scanData)));
            OnStatus(StatusData.ScannerStates.Idle);
        }

        private void OnStatus(StatusData.ScannerStates state)
        {
            Status?.Invoke(this, new StatusEventArgs(new StatusData(state)));
        }
    }
}
