using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Globalization;

namespace ER825Normalisation {
    /// <summary>
    /// Controls a connected ER825 device.
    /// </summary>
    class ER825 {
        /// <summary>
        /// Received the ER825 version.
        /// </summary>
        /// <param name="n">Version number.</param>
        public delegate void VersionReceivedDel(int n);
        /// <summary>
        /// Each callback is a single delegate, null until assigned. Callbacks run on the thread
        /// that receives serial data, not on the caller's thread.
        /// </summary>
        public VersionReceivedDel VersionReceived = null;

        /// <summary>
        /// Beginning of HeadInfo
        /// </summary>
        public delegate void HeadInfoStartDel();
        public HeadInfoStartDel HeadInfoStart = null;

        /// <summary>
        /// How many channels your ER825 has
        /// </summary>
        public delegate void ChannelCountDel(int n);
        public ChannelCountDel ChannelCount = null;

        /// <summary>
        /// Received head type information for channel
        /// </summary>
        public delegate void HeadTypeDel(int ch, string type);
        public HeadTypeDel HeadType = null;

        /// <summary>
        /// End of HeadInfo.
        /// </summary>
        public delegate void HeadInfoEndDel();
        public HeadInfoEndDel HeadInfoEnd = null;

        /// <summary>
        /// E values received from normalisation.
        /// </summary>
        /// <param name="ch">Channel number, zero based.</param>
        /// <param name="e1e2">1 or 2</param>
        /// <param name="E">New E value</param>
        /// <param name="S">New S value</param>
        public delegate void EDel(int ch, int e1e2, double E, double S);
        public EDel E1E2 = null;

        /// <summary>
        /// Got K1 and K2 from the device.
        /// </summary>
        /// <param name="ch">Channel, zero based.</param>
        /// <param name="k1">K1</param>
        /// <param name="k2">K2</param>
        public delegate void K1K2Del(int ch, double k1, double k2);
        public K1K2Del K1K2 = null;


        /// <summary>
        /// Received a raw voltage reading from the device.
        /// </summary>
        /// <param name="ch">Channel zero based.</param>
        /// <param name="v">Voltage</param>
        public delegate void RawReadingDel(int ch, double v);
        public RawReadingDel RawReading = null;

        /// <summary>
        /// Received a reading back.
        /// </summary>
        /// <param name="ch">Channel, zero based.</param>
        /// <param name="v">Reading</param>
        public delegate void ReadingDel(int ch, double v);
        public ReadingDel Reading = null;

        /// <summary>
        /// Received an error message.
        /// </summary>
        /// <param name="message">Message.</param>
        public delegate void ErrorDel(String message);
        public ErrorDel Error = null;

        /// <summary>
        /// Normalisation was saved correctly.
        /// </summary>
        /// <param name="ch">Channel zero based.</param>
        public delegate void NormSaveOKDel(int ch);
        public NormSaveOKDel NormSaveOK = null;

        /// <summary>
        /// Offset received from the ER825.
        /// </summary>
        /// <param name="ch">Channel zero based.</param>
        /// <param name="percent">Percent offset.</param>
        public delegate void OffsetDel(int ch, double percent);
        public OffsetDel OffsetReceived = null;

        SerialPort SP;
        /// <summary>
        /// Holds text received but not yet ended by a newline, so a line split across two reads is
        /// joined before parsing.
        /// </summary>
        String Buffer = "";
        
        /// <summary>
        /// In head information printout.
        /// </summary>
        private bool InHeadInfo = false;

        /// <summary>
        /// Expecting next reading to contain readings.
        /// </summary>
        private bool ExpectReadings = false;

        /// <summary>
        /// Expect to see raw voltages every time.
        /// </summary>
        private bool ExpectRaw = false;

        /// <summary>
        /// The port is opened here, so construction fails if the port cannot be opened.
        /// </summary>
        public ER825(string comPort) {
            SP = new SerialPort() {
                PortName = comPort,
                Handshake = Handshake.None,
                BaudRate = 115200,
                NewLine = "\r\n",
            };
            
            // Subscribing before Open means no early data arrives without a handler.
            SP.DataReceived += new SerialDataReceivedEventHandler(SP_DataReceived);
            SP.Open();

            // Mono never raises DataReceived: poll for waiting data instead, until the port fails.
            if (Type.GetType("Mono.Runtime") != null) {
                // A background thread does not keep the process alive. The loop ends when the port
                // closes or reading throws an IOException.
                new System.Threading.Thread(() => {
                    try {
                        while (SP.IsOpen) {
                            if (SP.BytesToRead > 0)
                                SP_DataReceived(SP, null);
                            System.Threading.Thread.Sleep(10);
                        }
                    } catch (System.IO.IOException) { }
                }) { IsBackground = true }.Start();
            }

            // toggle escape
            Send("\x1B");
        }

        /// <summary>
        /// Send a line to the machine
        /// </summary>
        /// <param name="line">String without line ending.</param>
        private void Send(String line) {
            // WriteLine appends the "\r\n" set as NewLine.
            SP.WriteLine(line);
        }

        private void SP_DataReceived(object sender, SerialDataReceivedEventArgs e) {
            var buf = new byte[SP.BytesToRead];
            SP.Read(buf, 0, buf.Length);
            // Windows-1252 maps every byte to exactly one character, so no byte is lost or merged
            // between reads.
            Buffer += Encoding.GetEncoding("Windows-1252").GetString(buf);

            // Consumes every complete line. Any trailing partial line stays in Buffer for the next
            // read.
            for(; ; ) {
                int i = Buffer.IndexOf("\n");
                if (i == -1)
                    break;

                // Drops the character before "\n", expecting CRLF endings: for "ok\r\n", i is 3
                // and Substring(0, 2) gives "ok".
                var line = Buffer.Substring(0, i - 1).Trim();
                Buffer = Buffer.Remove(0, i + 1);

                // Prompt echoes from either model are skipped.
                if (line.StartsWith("ER825>"))
                    continue;

                if (line.StartsWith("ER815>"))
                    continue;

                ProcessLine(line);
            }
        }

        /// <summary>
        /// The order of checks matters. While in head info, every line goes to HeadInfo and no
        /// other pattern is tried.
        /// </summary>
        private void ProcessLine(String line) {
            // Runs of spaces collapse, so column padding in device output does not create empty
            // tokens.
            var split = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 0)
                return;

            // head information is expected then.
            if (InHeadInfo) {
                HeadInfo(split);
                return;
            }

            // version num
            if (split.Length == 3 && split[0] == "Version") {
                int ver;
                if (VersionReceived != null) {
                    if (int.TryParse(split[2], out ver)) {
                        VersionReceived(ver);
                        return;
                    }
                }
                return;
            }
            
            // head info coming
            if (split.Length > 2 
                && split[1] == "Head" 
                && split[2] == "Information") {            
                if (HeadInfoStart != null)
                    HeadInfoStart();
                InHeadInfo = true;
                return;
            }

            // This is matched only when NormSaveOK is set; otherwise the line falls through to the
            // later checks. The device channel is one-based and is reported zero-based.
            if (NormSaveOK != null && split.Length == 5
                && split[3] == "Normalisation"
                && split[4] == "saved") {
                int ch1;
                if (int.TryParse(split[2], out ch1)) {
                    NormSaveOK(ch1 - 1);
                }
                return;
            }

            // k1k2
            if (split.Length > 3 && split[3] == "K1K2") {
                ProcessK1K2(split);
                return;
            }

            // e1e2
            if (split.Length > 3) {
                if (split[3] == "E1" || split[3] == "E2") {
                    ProcessE1E2(split);
                    return;
                }
            }

            if (split.Length == 6 && split[3] == "Offset") {
                ProcessOffset(split);
                return;
            }

            // rawV
            // Reading V    1.24   1.24    1.23    1.24 ..
            if (ExpectRaw && RawReading != null
                && split.Length > 1
                && split[0] == "Reading"
                && split[1] == "V") {
                ProcessRawV(split);
                return;
            }

            // readings
            // -32.77  -187.54   -187.53   -187.55  -187.54  -187.57  -187.58  -187.55
            if (ExpectReadings && Reading != null) {
                if (Array.TrueForAll(split, x => {
                    double v; 
                    return double.TryParse(x, NumberStyles.Any, CultureInfo.InvariantCulture, out v);
                } )) 
                {
                    ProcessReadings(split);
                    ExpectReadings = false;
                    return;
                }
            }

            // error
            if (Error != null && split.Length > 0 && split[0] == "ERROR") {
                // Passes the whole trimmed line, including the "ERROR" word.
                Error(line);
            }
            
        }

        private void ProcessOffset(string[] split) {
            if (OffsetReceived == null)
                return;

            int ch;
            double v;
            // Channel is token 2 (one-based) and the percentage is token 4.
            if (int.TryParse(split[2], out ch) && double.TryParse(split[4], NumberStyles.Any, CultureInfo.InvariantCulture, out v)) {
                OffsetReceived(ch - 1, v);
            }
        }

        /// <summary>
        /// Readings map to channels by position, so the first value is channel 0.
        /// </summary>
        private void ProcessReadings(string[] split) {
            int ch = 0;
            double d;
            foreach(var x in split) {
                if (double.TryParse(x, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) {
                    Reading(ch, d);
                } else {
                    Reading(ch, double.NaN);
                }

                ch++;
            }
        }

        private void ProcessRawV(string[] split) {
            // Values start after "Reading V", so token 2 is channel 0. An unparseable value is
            // sent as NaN, which keeps later channels in their positions.
            for (int i = 2; i < split.Length; i++) {
                double v;
                if (double.TryParse(split[i], NumberStyles.Any, CultureInfo.InvariantCulture, out v)) {
                    RawReading(i - 2, v);
                } else {
                    RawReading(i - 2, double.NaN);
                }
            }
        }

        private void ProcessK1K2(string[] split) {
            int ch;
            double k1, k2;
            // The line must have exactly six tokens: channel at token 2 (one-based), K1 at token
            // 4, K2 at token 5. Anything else is dropped without notice.
            if (split.Length == 6
                && K1K2 != null
                && int.TryParse(split[2], out ch)
                && double.TryParse(split[4], NumberStyles.Any, CultureInfo.InvariantCulture, out k1)
                && double.TryParse(split[5], NumberStyles.Any, CultureInfo.InvariantCulture, out k2) ) {
                K1K2(ch - 1, k1, k2);
            }
        }


        private void ProcessE1E2(string[] split) {
            /*
             * Channel 1 E1 valid parameters E=202401 S=7.46372
             * Channel 1 E1 not valid
             */
            int ch;
            int whichE = split[3] == "E1" ? 1 : 2;

            // A "not valid" entry is reported with NaN for both E and S.
            if (split[4] == "not" && split[5] == "valid") {
                if (E1E2 != null && int.TryParse(split[2], out ch)) {
                    E1E2(ch - 1, whichE, double.NaN, double.NaN);
                }
                return;
            }

            double EE, SS;
            // Only a nine-token line is accepted, with E taken from token 5 and S from token 8,
            // both as plain numbers.
            if (split.Length == 9
                && E1E2 != null
                && int.TryParse(split[2], out ch)
                && double.TryParse(split[5], NumberStyles.Any, CultureInfo.InvariantCulture, out EE)
                && double.TryParse(split[8], NumberStyles.Any, CultureInfo.InvariantCulture, out SS)) {
                E1E2(ch - 1, whichE, EE, SS);
            }
        }

        private void HeadInfo(string[] split) {
            // Channel 1 2 3 4
            if (split[0] == "Channel" && ChannelCount != null) {
                // Counts the tokens after the label: "Channel 1 2 3 4" gives 4.
                ChannelCount(split.Length - 1);
                return;
            }

            // Type Standard Standard Standard Standard 
            if (split[0] == "Type" && HeadType != null) {
                // Type names are reported by position, so the first name is channel 0.
                for (int i = 1; i < split.Length; i++) {
                    HeadType(i-1, split[i]);
                }

                return;
            }

            // at end
            if (split[0] == "HeadGain") {
                InHeadInfo = false;
                if (HeadInfoEnd != null)
                    HeadInfoEnd();
            }

        }


        /// <summary>
        /// Get the version number.
        /// </summary>
        public void GetVersion() {
            Send("version");
        }

        /// <summary>
        /// Request head information.
        /// </summary>
        public void HInfo() {
            Send("hinfo");
        }

        /// <summary>
        /// Get first E value from each channel
        /// </summary>
        public void GetE1() {
            Send("norm e1");
        }

        /// <summary>
        /// Get second E value from each channel.
        /// </summary>
        public void GetE2() {
            Send("norm e2");
        }

        /// <summary>
        /// Get K1 and K2 values from each channel.
        /// </summary>
        public void GetK1K2() {
            Send("norm k1k2");
        }

        /// <summary>
        /// Get offset from each channel.
        /// </summary>
        public void GetOffset() {
            Send("get offset");
        }

        /// <summary>
        /// Set the offset (as a percentage).
        /// </summary>
        /// <param name="ch1">Channel one based.</param>
        /// <param name="percent">Percent.</param>
        public void SetOffset(int ch1, double percent) {
            // Takes a one-based channel, unlike Calc, Load and Save. The invariant culture keeps
            // "." as the decimal point.
            Send("set channel " + ch1 + " offset " + percent.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// -1 means all channels and adds nothing. Otherwise this gives a one-based prefix with a
        /// trailing space: 2 gives "channel 3 ".
        /// </summary>
        private string Chan(int ch0) {
            if (ch0 == -1)
                return "";

            return "channel " + (ch0+1).ToString(CultureInfo.InvariantCulture) + " ";
        }

        /// <summary>
        /// Calculate normalisation for given channel or all.
        /// </summary>
        /// <param name="ch">Channel zero based, or -1 for all.</param>
        public void Calc(int ch) {
            Send("norm calc " + Chan(ch));
        }

        /// <summary>
        /// Trigger a load of normalisation values (e1/e2/k1/k2)
        /// </summary>
        /// <param name="ch">Channel, zero based, or -1 for all</param>
        public void Load(int ch) {
            // Gives "norm channel 3 load" for 2, or "norm load" for -1.
            Send("norm " + Chan(ch) + "load");
        }

        /// <summary>
        /// Save current settings to normalisation
        /// </summary>
        /// <param name="ch">Channel, zero based, or -1 for all.</param>
        public void Save(int ch) {
            Send("norm " + Chan(ch) + "save");
        }

        /// <summary>
        /// Request info, setting up to expect raw voltages next.
        /// </summary>
        public void Info() {
            Send("info");
            // ExpectRaw is set after sending and never cleared.
            ExpectRaw = true;
        }

        /// <summary>
        /// Request readings.
        /// </summary>
        public void R() {
            Send("r");
            // Cleared in ProcessLine once the first all-numeric line arrives.
            ExpectReadings = true;
        }

        /// <summary>
        /// Set E1 or E2 for channel (or all)
        /// </summary>
        /// <param name="ch">Channel zero based, or -1 for all.</param>
        /// <param name="whichE">1 or 2, which E to set.</param>
        /// <param name="s">Value</param>
        public void SetE(int ch, int whichE, double s) {
            // SetE(0, 2, 1.5) sends "norm channel 1 e2 1.5".
            Send("norm " + Chan(ch) + "e" + whichE.ToString(CultureInfo.InvariantCulture) + " " + s.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Set K1 and K2 for channel (or all)
        /// </summary>
        /// <param name="ch0">Channel zero based, or -1 for all.</param>
        /// <param name="k1">K1 to set</param>
        /// <param name="k2">K2 to set</param>
        public void SetK1K2(int ch0, double k1, double k2) {
            // SetK1K2(-1, 1, 0.5) sends "norm k1k2 1 0.5".
            Send("norm " + Chan(ch0) + "k1k2 " + k1.ToString(CultureInfo.InvariantCulture) + " " + k2.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Zero all channels.
        /// </summary>
        public void Zero() {
            Send("set offset auto");
        }

        /// <summary>
        /// Zero one channel.
        /// </summary>
        /// <param name="ch">Channel one based.</param>
        public void Zero(int ch) {
            // Takes a one-based channel, like SetOffset.
            Send("set channel " + ch + " offset auto");
        }
    }
}
