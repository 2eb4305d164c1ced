/*
 * Reads weight readings from a serial-port scale and passes each one to ReadParam subscribers as a
 * formatted string. _Main loads one scale's settings from app settings into _Config.
 * ReadSerialPort then builds the SerialPort and starts the clear-message thread, but the port is
 * only opened by Start. Bytes from DataReceived go one at a time to ReceiverManager, which cuts
 * them into fixed-length frames and decodes each frame by DataSource. lastSendTime and lastMsg are
 * static and shared with ClearMsgTask, which sends "0" after a quiet period. For ACS-30B a second
 * thread polls the scale by writing "a".
 */
using CutupClient.Utils;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using Utils;

namespace SerialPortWebSocketAdapter
{
    /// <summary>
    /// Each instance owns one SerialPort and one _Config. ReadParam is raised on the serial receive
    /// thread or on the clear-message thread, not on a UI thread.
    /// </summary>
    public class MyThread
    {
        /// <summary>
        /// Logged in the startup welcome line of _Main.
        /// </summary>
        private const string Version = "20160408";
        /// <summary>
        /// Selects which group of app settings _Main reads: 电子称1 uses the plain keys, and 电子称2 uses
        /// the same keys with a "2" suffix.
        /// </summary>
        public enum ElectronicScale
        {
            电子称1 = 0,
            电子称2 = 1,
        }

        public class _Config
        {
            public static _Config Instance = new _Config();

            public string PortName { get; set; }
            public int BaudRate { get; set; }
            public int? DataBits { get; set; }
            /// <summary>
            /// Number of payload bytes in one frame, not counting the begin byte; ReadSerialPort
            /// also uses it for the receive threshold.
            /// </summary>
            public int DataLength { get; set; }
            /// <summary>
            /// Frame start marker, parsed from the BeginHexNumber setting as hex, so "02" gives 2.
            /// </summary>
            public byte BeginByte { get; set; }
            public int ServicePort { get; set; }
            public string Format { get; set; }
            public string DataSource { get; set; }
            public string DataType { get; set; }
            public string ServiceType { get; set; }
            public string Parity { get; set; }
            /// <summary>
            /// Seconds for DelaySomeTime; only the XK3124/XK3139 decoder consults it.
            /// </summary>
            public int? Delay { get; set; }
            /// <summary>
            /// When 1, the XK3124/XK3139 decoder drops readings whose steady bit is not set.
            /// </summary>
            public int? OnlySteady {get;set; }//仅稳定的时候

            /// <summary>
            /// When true, frames are cut by byte count alone and BeginByte is ignored.
            /// </summary>
            public bool NoBeginChar { get; set; }
        }

        /// <summary>
        /// The only DataSource values accepted; each has a matching case in TryParseMessage.
        /// </summary>
        private static readonly string[] Source = new[] { "XK3190-D2+", "DDI200", "XK3124", "XK3190A9", "XK3139", "XK3190-A1+", "ACS-30B", "XK3190-A12+E", "AWH-SA" };

        /// <summary>
        /// Turns single bytes into frames and decoded weight strings. readBuffer belongs to the
        /// instance, but the delay fields are static, so every receiver in the process shares one
        /// delay cycle.
        /// </summary>
        private class ReceiverManager
        {
            private readonly List<byte> readBuffer = new List<byte>();

            private bool _enableReceiveData;
            private static bool _isDelaying;
            private static bool _waitingZero;
            private static DateTime? _startDelayTime;

            private void RestartReceive(bool enableReceiveData)
            {
                readBuffer.Clear();
                _enableReceiveData = enableReceiveData;
            }

            /// <summary>
            /// The lock on readBuffer serializes calls, and the handler runs while the lock is
            /// held.
            /// </summary>
            public void Append(byte data, _Config config,ReadParamEventHandler handler)
            {
                lock (readBuffer)
                {
                    if (config.NoBeginChar)
                    {
                        _NoBeginCharAppendData(data, config,handler);
                    }
                    else {
                        _AppendData(data, config, handler);
                    }
                }
            }
            /// <summary>
            /// Every DataLength bytes counted from the first byte received form one frame, with no
            /// resynchronisation. Unlike _AppendData, this path does not set lastSendTime or
            /// lastMsg, so its frames do not feed ClearMsgTask's timer.
            /// </summary>
            private void _NoBeginCharAppendData(byte data, _Config config, ReadParamEventHandler handler) {
                readBuffer.Add(data);
                if (readBuffer.Count < config.DataLength)
                    return;

                var buffer = readBuffer.ToArray();
                readBuffer.Clear();
                string message;
                if (TryParseMessage(buffer, config, out message))
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        handler.Invoke(message);
                    }
                }
            }
            /// <summary>
            /// The begin byte itself is never stored. With DataLength 8, the begin byte plus the
            /// next 8 bytes make one frame. A begin-byte value inside the payload restarts the
            /// frame. After a full frame, bytes are ignored until the next begin byte arrives.
            /// </summary>
            private void _AppendData(byte data, _Config config, ReadParamEventHandler handler)
            {
                // 如果开始标志位，则开始新的帧
                if (data == config.BeginByte)
                {
                    RestartReceive(true);
                }
                else
                {
                    // 只有已经受到开始标志位，才可以处理数据
                    if (!_enableReceiveData)
                    {
                        return;
                    }
                    readBuffer.Add(data);
                    if (readBuffer.Count < config.DataLength)
                        return;

                    var buffer = readBuffer.ToArray();
                    _enableReceiveData = false;
                    readBuffer.Clear();
                    string message;
                    if (TryParseMessage(buffer, config, out message))
                    {
                        if (!string.IsNullOrEmpty(message))
                        {
                            handler.Invoke(message);
                            // ClearMsgTask reads these two shared fields to decide when to send
                            // "0".
                            lastSendTime = DateTime.Now;
                            lastMsg = message;
                        }
                    }
                }
            }

            /// <summary>
            /// Returning true with an empty message means the frame was decoded but nothing should
            /// be sent. Returning false means the source is unknown or a decoder threw; the error
            /// is logged with the frame as Base64.
            /// </summary>
            private static bool TryParseMessage(byte[] buffer, _Config config, out string message)
            {
                try
                {
                    switch (config.DataSource)
                    {
                        case "XK3139": //7
                        case "XK3124"://4
                            message = FormatBaseXk3124(buffer, config);
                            break;
                        case "DDI200"://10
                        case "XK3190A9"://9
                        case "XK3190-A1+"://10
                            message = FormatBaseXk3190A9(buffer, config);
                            break;
                        case "XK3190-D2+"://8
                            message = FormatBaseXk3190D2(buffer, config);
                            break;
                        case "ACS-30B":
                            message = FormatBaseACS30B(buffer, config);
                            break;
                        case "XK3190-A12+E":
                            message = FormatBase3190A12(buffer, config);
                            break;
                        case "AWH-SA":
                            message = FormatBaseAWH_SA(buffer, config);
                            break;
                        default:
                            message = "";
                            LogUtil.LogError(string.Format("未知的数据来源:{0}", config.DataSource));
                            return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    message = string.Empty;
                    LogUtil.LogError(string.Format("使用数据来源{0}解析数据{1}时出现错误:{2}", config.DataSource, Convert.ToBase64String(buffer), ex.ToString()));
                    return false;
                }
            }

            /// <summary>
            /// The ASCII text is reversed, leading zeros are trimmed, and the value is divided by
            /// 1000. For example, "0052100" becomes "0012500", then "12500", then 12.5. An all-zero
            /// frame leaves an empty string, so decimal.Parse throws and TryParseMessage returns
            /// false. Format is not applied here.
            /// </summary>
            private static string FormatBaseACS30B(byte[] buffer, _Config config)
            {
                var weight = Encoding.ASCII.GetString(buffer);
                if (weight.Length > 0)
                {//7050F1
                    weight = Reverse(weight);
                    weight = weight.TrimStart('0');
                    weight = (decimal.Parse(weight) / 1000).ToString();
                }
                return weight;
            }
            /// <summary>
            /// Reads the 8 characters from index 6 and removes spaces. A frame shorter than 14
            /// characters makes Substring throw, which TryParseMessage catches. Output is empty
            /// unless DataType is "Decimal" and the text parses. Without Format, the stripped text
            /// is returned as it is.
            /// </summary>
            private static string FormatBaseAWH_SA(byte[] buffer, _Config config) {
                var weight = Encoding.ASCII.GetString(buffer);
                weight = weight.Substring(6, 8).Replace(" ", string.Empty);
                decimal? result = null;
                if (config.DataType == "Decimal")
                {
                    decimal output;
                    if (decimal.TryParse(weight, out output))
                    {
                        result = output;
                    }
                }
                if (!result.HasValue)
                {
                    return string.Empty;
                }
                else {
                    if (!string.IsNullOrEmpty(config.Format))
                    {
                        weight = string.Format(config.Format, result);
                    }
                }
                return weight;
            }

            /// <summary>
            /// The bytes are reversed before parsing, so a frame reading "0.3210" becomes "0123.0",
            /// which parses to 123.0.
            /// </summary>
            private static string FormatBaseXk3190D2(byte[] buffer, _Config config)
            {
                var data = new byte[buffer.Length];
                for (int i = 0; i < buffer.Length; i++)
                {
                    data[i] = buffer[buffer.Length - i - 1];
                }

                var weightStr = Encoding.ASCII.GetString(data);

                object result = null;
                if (config.DataType == "Decimal")
                {
                    decimal output;
                    if (decimal.TryParse(weightStr, out output))
                    {
                        result = output;
                    }
                }

                if (result == null)
                {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", weightStr, config.DataType));
                    return string.Empty;
                }

                if (!string.IsNullOrEmpty(config.Format))
                {
                    weightStr = string.Format(config.Format, result);
                }

                return weightStr;
            }

            /// <summary>
            /// Character 0's low three bits minus 2 give the decimal places. In character 1, bit 1
            /// clear means positive and bit 3 clear means steady. Characters 3 to 8 hold six
            /// digits. For example, '4' (0x34 &amp; 7 = 4) gives 2 places, so digits "001250"
            /// become "0012.50" and parse to 12.50.
            /// </summary>
            private static string FormatBaseXk3124(byte[] buffer, _Config config)
            {
                var weightStr = Encoding.ASCII.GetString(buffer);

                StringBuilder result = new StringBuilder();
                char signB = weightStr[1];
                int pointNum = (weightStr[0] & 7) - 2;
                bool plus = (signB >> 1 & 1) == 0;
                bool steady = (signB >> 3 & 1) == 0;
                var dataBytes = new char[6];
                for (int i = 0; i < 6; i++)
                {
                    dataBytes[i] = weightStr[i + 3];
                }
                // Zero or fewer places means the six characters are used as an integer with no
                // dot.
                if (pointNum > 0)
                {
                    for (int i = 0; i < 6 - pointNum; i++)
                    {
                        result.Append(dataBytes[i]);
                    }
                    result.Append('.');
                    for (int i = 0; i < pointNum; i++)
                    {
                        result.Append(dataBytes[6 - pointNum + i]);
                    }
                }
                else
                {
                    foreach (char c in dataBytes)
                    {
                        result.Append(c);
                    }
                }
                string resultString = result.ToString().Trim();
                // A dot left in first place after trimming gets a leading "0", so ".5" becomes
                // "0.5".
                if (resultString.IndexOf('.') == 0)
                {
                    resultString = resultString.Insert(0, "0");
                }
                // A dot in last place is removed so the value reads as an integer.
                if (resultString.IndexOf('.') == resultString.Length - 1)
                {
                    resultString = resultString.Replace(".", "");
                }
                if (!plus)
                {
                    resultString = resultString.Insert(0, "-");
                }

                decimal? resultNumber = null;
                if (config.DataType == "Decimal")
                {
                    decimal output;
                    if (decimal.TryParse(resultString, out output))
                    {
                        resultNumber = output;
                    }
                }

                // 无法转换为正确的数字格式
                if (!resultNumber.HasValue)
                {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", resultString, config.DataType));
                    return string.Empty;
                }

                // This runs before the steadiness filter, so unsteady readings still advance the
                // delay timer.
                DelaySomeTime(resultNumber, config);
                if (!string.IsNullOrEmpty(config.Format))
                {
                    weightStr = string.Format(config.Format, resultNumber);
                    // The reading, steadiness and delay state are logged only when Format is set.
                    LogUtil.LogLine(string.Format("数据:{0} 稳定:{1} 延迟:{2}", weightStr, steady, _isDelaying), "info", true, true);
                }
                else
                {
                    weightStr = resultNumber.ToString();
                }
                if (config.OnlySteady == 1 && !steady) {
                    weightStr = string.Empty;
                }
                // While a delay is running the reading is suppressed as an empty string;
                // TryParseMessage still returns true, and the caller skips empty messages.
                return _isDelaying ? string.Empty : weightStr;
            }
            /// <summary>
            /// Does nothing unless Delay is set. The first positive weight starts a delay, and
            /// readings are suppressed until Delay seconds have passed since that reading. The
            /// delay then ends and _waitingZero blocks a new one until a weight of zero or less is
            /// seen. With Delay 3, positive readings at 0 s to 3 s are hidden and one at 3.2 s is
            /// returned. Readings of zero or less during a delay return early, so they stay hidden
            /// and the timer keeps its original start.
            /// </summary>
            private static void DelaySomeTime(decimal? result, _Config config) {
                if (config.Delay == null)
                    return;
                if (_waitingZero && result <= 0) {
                    _waitingZero = false;
                }
                if (_waitingZero || result <= 0) {
                    return;
                }
                if (!_isDelaying){
                    _isDelaying = true;
                    _startDelayTime = DateTime.Now;
                }else{
                    TimeSpan? elapsed = DateTime.Now - _startDelayTime;
                    if (elapsed != null){
                        if (elapsed.Value.TotalSeconds >= config.Delay.Value) {
                            _isDelaying = false; 
                            _startDelayTime = null;
                            _waitingZero = true;
                        }
                    }else{
                        // A running delay with no start time is simply ended.
                        _isDelaying = false;
                    }
                }
            }


            /// <summary>
            /// The whole frame is parsed as one decimal. A value is returned only when Format is
            /// set; with an empty Format the result is empty and nothing is sent.
            /// </summary>
            private static string FormatBase3190A12(byte[] buffer, _Config config) {
                var weightStr = Encoding.ASCII.GetString(buffer);

                decimal? result = null;
                if (config.DataType == "Decimal")
                {
                    decimal output;
                    if (decimal.TryParse(weightStr, out output))
                    {
                        result = output;
                    }
                }
                // 无法转换为正确的数字格式
                if (!result.HasValue) {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", weightStr, config.DataType));
                    return string.Empty;
                }

                if (!string.IsNullOrEmpty(config.Format))
                {
                    return string.Format(config.Format, result);
                }

                return string.Empty;
            }

            /// <summary>
            /// Character 0 is the sign ('-' for negative), characters 1 to 6 are digits, and
            /// character 7's low nibble is the number of decimal places. For example, "+001250"
            /// followed by '2' gives "12.50".
            /// </summary>
            private static string FormatBaseXk3190A9(byte[] buffer, _Config config)
            {
                var weightStr = Encoding.ASCII.GetString(buffer);

                string weight;
                int weightDotBit = weightStr[7] & 0x0F;

                weight = weightStr.Substring(1, 6).Trim();
                // 小数点处理
                weight = InsertDot(weight, weightDotBit);
                if (weightStr[0] == '-')
                {
                    weight = weight.Insert(0, "-");
                }

                decimal? result = null;
                if (config.DataType == "Decimal")
                {
                    decimal output;
                    if (decimal.TryParse(weight, out output))
                    {
                        result = output;
                    }
                }

                // 无法转换为正确的数字格式
                if (!result.HasValue)
                {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", weight, config.DataType));
                    return string.Empty;
                }

                if (!string.IsNullOrEmpty(config.Format))
                {
                    weightStr = string.Format(config.Format, result);
                }
                else
                {
                    // Without Format, the parsed weight is returned, not the raw frame text.
                    weightStr = result.ToString();
                }

                return weightStr;
            }

            /// <summary>
            /// Leading zeros are trimmed first, so the dot is placed counting from the right. All
            /// zeros with dotBits above 0 gives "0"; with dotBits 0 it gives "", which then fails
            /// to parse. Fewer remaining digits than dotBits make Insert throw, and TryParseMessage
            /// logs that and returns false.
            /// </summary>
            private static string InsertDot(string weight, int dotBits)
            {
                var result = weight.TrimStart('0');
                result = result.Trim();
                if (dotBits > 0)
                {
                    if (string.IsNullOrEmpty(result))
                    {
                        return "0";
                    }
                    result = result.Insert(result.Length - dotBits, ".");
                }

                if (result.IndexOf(".", StringComparison.Ordinal) == 0)
                {
                    result = result.Insert(0, "0");
                }
                return result;
            }
        }
        public Thread clearMsgThread;
        /// <summary>
        /// Backing delegate; ReceiverManager and ClearMsgTask invoke it directly.
        /// </summary>
        private ReadParamEventHandler OnReadParamEvent;
        public event ReadParamEventHandler ReadParam
        {
            // Handlers are added as they are, so removal matches a new delegate for the same
            // target and method.
            add { OnReadParamEvent += value; }
            remove { OnReadParamEvent -= value; }
        }
        /// <summary>
        /// 流量与
        /// </summary>
        long received_count = 0;//包含发送的字节数
        long send_count = 0;    //发送的字节数
        /// <summary>
        /// Static, so all MyThread instances share them, and a reading from either scale resets the
        /// quiet timer.
        /// </summary>
        static DateTime? lastSendTime =null;
        static string lastMsg = null;
        /// <summary>
        /// 串行端口监听器
        /// </summary>
        bool Listening = false;//是否没有执行完invoke相关操作
        /// <summary>
        /// While true, the DataReceived handler returns at once without reading.
        /// </summary>
        bool Closing = false;//是否正在关闭串口，执行Application.DoEvents，并阻止再次invoke
        SerialPort port = null;

        /// <summary>
        /// Loads settings and builds the port without opening it; Start must be called before any
        /// data arrives.
        /// </summary>
        public MyThread(ElectronicScale es = ElectronicScale.电子称1) {
            MyRead(es);
        }
        /// <summary>
        /// 关闭主动读取的线程
        /// </summary>
        public void CloseThread()
        {
            try {
                // writeAThread is static, so this stops the "a" writer whichever instance started it.
                if (writeAThread != null && writeAThread.IsAlive)
                {
                    writeAThread.Abort();
                }
                if (clearMsgThread != null && clearMsgThread.IsAlive)
                {
                    clearMsgThread.Abort();
                }
                CloseSerialPort();
            }
            catch (System.Threading.ThreadAbortException ex) {
                LogUtil.LogError("Abort:" + ex.ToString());
            }
        }
        /// <summary>
        /// Closes the port after any running receive pass finishes, pumping the calling thread's
        /// dispatcher while it waits. The port is not disposed, so Start can reopen it.
        /// </summary>
        public void Wait() {
            Closing = true;
            if (port.IsOpen) {
                while (Listening) DispatcherHelper.DoEvents();//等待invoke全部执行完;
                port.Close();
            }
            Closing = false;
        }
        /// <summary>
        /// Opens the existing port if it is closed, or rebuilds it after a failure.
        /// </summary>
        public void Start() {
            try {
                if (!port.IsOpen) {
                    port.Open();
                }
                Closing = false;
            }
            catch (Exception) {
                // If Open fails, or the port was disposed, a new SerialPort is built in place of
                // the old one and opened; a second failure is logged.
                if (port != null) port.Dispose();
                // Rebuilding attaches new handlers and, for ACS-30B, starts another writer thread
                // stored in writeAThread.
                ReadSerialPort();
                OpenSerialPort();
            }
        }
        public static Thread writeAThread;
        /// <summary>
        /// Parse failures in _Main, such as a missing numeric or boolean key, are logged here, and
        /// the instance is left without a port.
        /// </summary>
        public void MyRead(ElectronicScale es = ElectronicScale.电子称1) {
            try {
                _Main(es);
            }
            catch (Exception ex) {
                LogUtil.LogError(ex);
            }
        }
        /// <summary>
        /// Created on first use, one per instance.
        /// </summary>
        private _Config Config {
            get {
                if (_config == null)
                    _config = new _Config();
                return _config;
            }
        }
        private _Config _config;
        public void _Main(ElectronicScale es = ElectronicScale.电子称1)
        {
            if (es == ElectronicScale.电子称1)
            {
                LogUtil.LogLine(string.Format("欢迎使用串口通信服务{0}", Version), "info", true, true);

                var settings = ConfigurationManager.AppSettings;
                Config.PortName = settings["PortName"];
                // int.Parse throws if the key is missing or not a number; MyRead catches it.
                Config.BaudRate = int.Parse(settings["BaudRate"]);
                Config.DataLength = int.Parse(settings["DataLength"]);
                Config.DataType = settings["DataType"];
                {
                    // These keys are optional: a missing or non-integer value leaves the property
                    // null.
                    int _DataBits;
                    if (int.TryParse(settings["DataBits"], out _DataBits))
                        Config.DataBits = _DataBits;
                }{
                    int _Delay;
                    if (int.TryParse(settings["Delay"], out _Delay))
                        Config.Delay = _Delay;
                }
                { //仅稳定的时候
                    int _OnlySteady;
                    if (int.TryParse(settings["OnlySteady"], out _OnlySteady))
                        Config.OnlySteady = _OnlySteady;
                }
                Config.Parity = settings["Parity"];
                Config.Format = settings["Format"];
                Config.BeginByte = byte.Parse(settings["BeginHexNumber"], System.Globalization.NumberStyles.HexNumber);
                Config.DataSource = settings["DataSource"];
                Config.NoBeginChar = bool.Parse(settings["NoBeginChar"]);

                // With an unknown source, _Main returns before ReadSerialPort, so no port is built
                // and no clear-message thread starts.
                if (!Source.Contains(Config.DataSource))
                {
                    LogUtil.LogError(string.Format("DataSource配置错误,必须是这些可选项之一:{0}", string.Join(" ", Source)));
                    return;
                }
            }
            else if (es == ElectronicScale.电子称2) {
                LogUtil.LogLine(string.Format("欢迎使用串口通信服务{0}", Version), "info", true, true);

                // Same steps as the first scale, using keys with the "2" suffix.
                var settings = ConfigurationManager.AppSettings;
                Config.PortName = settings["PortName2"];
                Config.BaudRate = int.Parse(settings["BaudRate2"]);
                Config.DataLength = int.Parse(settings["DataLength2"]);
                Config.DataType = settings["DataType2"];
                {
                    int _DataBits;
                    if (int.TryParse(settings["DataBits2"], out _DataBits))
                        Config.DataBits = _DataBits;
                }{
                    int _Delay;
                    if (int.TryParse(settings["Delay2"], out _Delay))
                        Config.Delay = _Delay;
                }
                { //仅稳定的时候
                    int _OnlySteady;
                    if (int.TryParse(settings["OnlySteady2"], out _OnlySteady))
                        Config.OnlySteady = _OnlySteady;
                }
                Config.Parity = settings["Parity2"];
                Config.Format = settings["Format2"];
                Config.BeginByte = byte.Parse(settings["BeginHexNumber2"], System.Globalization.NumberStyles.HexNumber);
                Config.DataSource = settings["DataSource2"];
                Config.NoBeginChar = bool.Parse(settings["NoBeginChar2"]);

                if (!Source.Contains(Config.DataSource))
                {
                    LogUtil.LogError(string.Format("DataSource配置错误,必须是这些可选项之一:{0}", string.Join(" ", Source)));
                    return;
                }
            
            }
            ReadSerialPort();
            
            //清空消息线程
            clearMsgThread = new Thread(ClearMsgTask);
            clearMsgThread.Start();

        }
        
        /// <summary>
        /// One interval, 500 ms by default or TotalMilliseconds if set, serves as both the sleep
        /// period and the quiet threshold. With 500, "0" is sent once, between 500 and 1000 ms
        /// after the last reading. The loop runs until the thread is aborted.
        /// </summary>
        private void ClearMsgTask() {
            int mill = 500;
            //当当前消息持续大与此时间时，会将当然消息清空，重置消息为0，可当作简单防抖
            string TotalMilliseconds = ConfigurationManager.AppSettings["TotalMilliseconds"];
            if (! string.IsNullOrEmpty(TotalMilliseconds)) {
                mill = int.Parse(TotalMilliseconds);
            }
            while (true) {
                Thread.Sleep(mill);
                if (!port.IsOpen){
                    continue;
                }
                if (lastSendTime != null && (DateTime.Now - lastSendTime).Value.TotalMilliseconds >= mill && lastMsg !="") {
                    // Subscribers receive this "0" on the clear-message thread.
                    OnReadParamEvent.Invoke("0");
                    // Sent once: the next reading sets lastMsg again.
                    lastMsg = "";
                }
            }
        }
        //读取串口数据
        private void ReadSerialPort(){
            // Only a non-empty DataSource outside Source is rejected here.
            if (!string.IsNullOrEmpty(Config.DataSource) && !Source.Contains(Config.DataSource)) {
                LogUtil.LogError(string.Format("数据来源{0}无效,无法处理数据", Config.DataSource));
                return;
            }
            port = new SerialPort(Config.PortName, Config.BaudRate);
            // One frame plus its begin byte; with DataLength 8, DataReceived waits for 9 buffered
            // bytes.
            port.ReceivedBytesThreshold = Config.DataLength + 1;
            if (Config.DataBits.HasValue)
                port.DataBits = Config.DataBits.Value;
            // Any Parity value other than "Even" or "Odd" leaves the SerialPort default.
            if (Config.Parity == "Even"){
                port.Parity = Parity.Even;
            }
            if (Config.Parity == "Odd"){
                port.Parity = Parity.Odd;
            }
            port.ErrorReceived += (sender, e) =>
            {

                LogUtil.LogError(new Exception(string.Format("串口接收到一个错误,类型为{0}", e.EventType)));
            };
            var receiver = new ReceiverManager();
            // Drains all bytes currently buffered, one at a time, and stops if the port closes.
            port.DataReceived += delegate(object sender, SerialDataReceivedEventArgs e)
            {
                if (Closing)
                    return;
                Listening = true;
                while (port.IsOpen && port.BytesToRead > 0) {
                    try {
                        var data_byte = Convert.ToByte(port.ReadByte());
                        // The current delegate is passed on every byte, so subscribers added after
                        // the port opens still receive readings.
                        receiver.Append(data_byte, Config, OnReadParamEvent);
                    }
                    catch (System.Threading.ThreadAbortException ex) {
                        LogUtil.LogError("Abort:" + ex.ToString());
                        break;
                    }
                    catch (Exception ex) {
                        // A failed read or handler is logged here, so Listening is still reset.
                        LogUtil.LogError(ex);
                        break;
                    }
                }
                Listening = false;
            };
            // The ACS-30B is polled; the other sources send data without a request.
            if (Config.DataSource == "ACS-30B"){
                try {
                    writeAThread = new Thread(PortWriteA);
                    writeAThread.Start();
                }
                catch (System.Threading.ThreadAbortException ex) {
                    LogUtil.LogError("Abort:" + ex.ToString());
                }
            }
        }
        /// <summary>
        /// Writes "a" every 500 ms while the port is open; the loop only ends when the thread is
        /// aborted.
        /// </summary>
        private void PortWriteA(){
            try {
                while (true) {
                    if (port.IsOpen)
                        port.Write("a");
                    Thread.Sleep(500);
                }
            }
            catch (System.Threading.ThreadAbortException ex) {
                LogUtil.LogError(ex.ToString());
            }
        }


        /// <summary>
        /// 关闭串口
        /// </summary>
        private void CloseSerialPort()
        {
            // Unlike Wait, this also disposes the port, so Start must then rebuild it.
            try
            {
                Closing = true;
                if (port.IsOpen) {
                    while (Listening) DispatcherHelper.DoEvents();//等待invoke全部执行完;
                    port.Close();
                }
                port.Dispose();
                Closing = false;
                LogUtil.LogLine(string.Format("关闭串口{0}成功", Config.PortName), "info", true, true);
            }
            catch (Exception ex)
            {
                LogUtil.LogError(string.Format("关闭串口{0}失败:{1}", Config.PortName, ex.Message));
            }
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        private void OpenSerialPort()
        {
            // An open failure is logged and not thrown.
            try
            {
                if (!port.IsOpen)
                    port.Open();
                LogUtil.LogLine(string.Format("连接串口{0}成功", Config.PortName), "info", true, true);
            }
            catch (Exception ex)
            {
                LogUtil.LogError(string.Format("连接串口{0}失败:{1}", Config.PortName, ex.Message));
            }
        }

        /// <summary>
        /// Used by FormatBaseACS30B to read its digits in reverse order.
        /// </summary>
        private static string Reverse(string value)
        {
            var charArray = value.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }
    }
}
