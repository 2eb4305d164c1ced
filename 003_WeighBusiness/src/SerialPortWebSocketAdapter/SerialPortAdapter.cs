/*
 * Reads weight packets from a serial-connected scale, turns each into display text and pushes it
 * to clients through a WebSocket or Comet server. _Main fills the shared _Config instance from
 * appSettings, starts the chosen server, then opens the port. Each DataReceived event feeds bytes
 * one at a time into ReceiverManager, which collects a packet after the begin byte, parses it with
 * the parser picked by DataSource and hands non-empty results to SendMessage. SendMessage records
 * the last text and send time, and a background loop uses them to send an empty message once
 * readings have stopped for five seconds.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using BWP.WebSocket;
using Utils;

namespace SerialPortWebSocketAdapter
{
    /// <summary>
    /// 串口适配器
    /// </summary>
    public class SerialPortAdapter
    {
        /// <summary>
        /// 版本号
        /// </summary>
        private const string Version = "20160408";


        /// <summary>
        /// 配置项
        /// </summary>
        private static _Config Config
        {
            // Every member reads and writes the one static _Config.Instance, so the values _Main
            // sets are the ones the serial-port handler and the parsers see later.
            get { return _Config.Instance; }
        }

        /// <summary>
        /// 当前支持的数据来源
        /// </summary>
        private static readonly string[] Source = new[]
        {
            "XK3190-D2+",
            "DDI200", 
            "XK3124", 
            "XK3190A9",
            "XK3139", 
            "XK3190A1", 
        };

        /// <summary>
        /// 串口
        /// </summary>
        private static SerialPort port = null;

        /// <summary>
        /// 最后一次发送消息的时间
        /// </summary>
        private static DateTime? lastSendTime = null;

        /// <summary>
        /// 最后一次发送的消息
        /// </summary>
        private static string lastMsg = null;

        /// <summary>
        /// 程序开始
        /// </summary>
        public static void Main()
        {
            try
            {
                _Main();
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so a failure inside _Main still ends the
                // program after being recorded, such as a required setting that Parse rejects.
                LogUtil.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// 程序开始主体
        /// </summary>
        private static void _Main()
        {
            LogUtil.LogLine(string.Format("欢迎使用串口通信服务{0}", Version));
            var appSettings = System.Configuration.ConfigurationManager.AppSettings;
            Config.PortName = appSettings["PortName"];
            // PortName, BaudRate, DataLength, BeginHexNumber and ServicePort are required: a
            // missing or non-numeric value makes Parse throw, and Main logs and rethrows it.
            Config.BaudRate = int.Parse(appSettings["BaudRate"]);
            Config.DataLength = int.Parse(appSettings["DataLength"]);
            Config.DataType = appSettings["DataType"];
            int intValue;
            // DataBits, Delay and OnlySteady are optional. When a value is absent or not an
            // integer it stays null, which leaves the SerialPort default data bits, turns the
            // delay off and passes unsteady readings on.
            if (int.TryParse(appSettings["DataBits"], out intValue)) Config.DataBits =intValue;
            if (int.TryParse(appSettings["Delay"], out intValue)) Config.Delay =intValue;
            if (int.TryParse(appSettings["OnlySteady"], out intValue)) Config.OnlySteady =intValue;
            Config.Parity = appSettings["Parity"];
            Config.Format = appSettings["Format"];
            // BeginHexNumber is read as hex digits with no 0x prefix, so the setting "02" gives
            // byte 2. ReceiverManager treats this byte as the start of every packet.
            Config.BeginByte = byte.Parse(appSettings["BeginHexNumber"], System.Globalization.NumberStyles.HexNumber);
            Config.ServiceType = appSettings["ServiceType"];
            Config.ServicePort = int.Parse(appSettings["ServicePort"]);
            Config.DataSource = appSettings["DataSource"];
            // A DataSource that is not one of the names in Source stops _Main before any server or
            // port is started.
            if (!Source.Contains(Config.DataSource))
            {
                LogUtil.LogError(string.Format("DataSource配置错误,必须是这些可选项之一:{0}", string.Join(" ", Source)));
                return;
            }

            // Only the exact strings "WebSocket" and "Comet" start a server. Any other value,
            // including a missing one, logs an error and returns before the serial port is
            // touched. SendMessage checks the same setting on every send.
            if (Config.ServiceType == "WebSocket")
            {
                try
                {
                    // Any exception from starting the server is reported as a busy port and ends
                    // _Main without opening the serial port.
                    SimpleWebSocketServer.Start(Config.ServicePort);
                }
                catch (Exception)
                {
                    LogUtil.LogError(string.Format("服务启动失败，可能多次启动该程序或者端口{0}被占用", Config.ServicePort));
                    return;
                }
            }
            else if (Config.ServiceType == "Comet")
            {
                try
                {
                    CometServer.Start(Config.ServicePort);
                }
                catch (Exception)
                {
                    LogUtil.LogError(string.Format("服务启动失败，可能多次启动该程序或者端口{0}被占用", Config.ServicePort));
                    return;
                }
            }
            else
            {
                LogUtil.LogError("ServeType配置错误,WebSocket ort Comet?");
                return;
            }
            // The port is opened only after a server has started. From here on, data arrives on
            // serial-port event threads while this thread waits below.
            ReadSerialPort();
            // A background thread, so the program ends once the console line is read.
            new System.Threading.Thread(ClearMsgTask) { IsBackground = true }.Start();

            // Blocks the main thread until a line is entered, which keeps the server and the
            // serial-port handlers running.
            System.Console.ReadLine();
        }

        /// <summary>
        /// 定期清空当前重量信息
        /// </summary>
        private static void ClearMsgTask()
        {
            // Polls once a second. When at least five seconds have passed since the last
            // successful send and the last message was not empty, it sends an empty string so
            // clients stop showing a stale weight. SendMessage then stores "" as lastMsg, so the
            // clear goes out once per silence and not every second. Before the first send,
            // lastSendTime is null and nothing is sent.
            while (true)
            {
                System.Threading.Thread.Sleep(1000);
                if (lastSendTime != null && (DateTime.Now - lastSendTime).Value.TotalSeconds >= 5 && lastMsg != "")
                    SendMessage("");
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message"></param>
        private static void SendMessage(string message)
        {
            try
            {
                // lastSendTime and lastMsg change only after Send returns without throwing, so a
                // failed send does not reset ClearMsgTask's five-second timer.
                if (Config.ServiceType == "WebSocket")
                {
                    SimpleWebSocketServer.Send(message);
                    lastSendTime = DateTime.Now;
                    lastMsg = message;
                }
                else if (Config.ServiceType == "Comet")
                {
                    // Comet sends are throttled: a message that arrives within 250 ms of the
                    // previous send is dropped, not queued. For example, with a send at 0 ms and
                    // packets at 100 ms and 300 ms, only the 300 ms one goes out.
                    if (lastSendTime == null || (DateTime.Now - lastSendTime.Value).TotalMilliseconds >= 250)
                    {
                        CometServer.Send(message);
                        lastSendTime = DateTime.Now;
                        lastMsg = message;
                    }
                }
            }
            catch (Exception ex)
            {
                // Send errors are logged and not rethrown, so the serial-port handler that called
                // this carries on with the next byte.
                LogUtil.LogError("发送消息时出现错误:" + ex);
            }
        }

        /// <summary>
        /// 读取串口信息
        /// </summary>
        private static void ReadSerialPort()
        {
            // This repeats the membership check from _Main, except that an empty DataSource passes
            // it here.
            if (!string.IsNullOrEmpty(Config.DataSource) && !Source.Contains(Config.DataSource))
            {
                LogUtil.LogError(string.Format("数据来源{0}无效,无法处理数据", Config.DataSource));
                return;
            }

            // The port is kept in a static field, and the port object itself is also the lock
            // taken in DataReceived.
            port = new SerialPort(Config.PortName, Config.BaudRate);
            // DataReceived is asked to fire once DataLength + 1 bytes are waiting: one packet plus
            // its begin byte. The handler drains whatever is buffered, so events that carry fewer
            // or more bytes are still framed correctly.
            port.ReceivedBytesThreshold = Config.DataLength + 1;
            if (Config.DataBits != null) port.DataBits = Config.DataBits.Value;
            // Only "Even" and "Odd" change the parity; any other value leaves the SerialPort
            // default, Parity.None.
            if (Config.Parity == "Even") port.Parity = Parity.Even;
            if (Config.Parity == "Odd") port.Parity = Parity.Odd;
            port.ErrorReceived += delegate(object sender, SerialErrorReceivedEventArgs e)
                {
                    // Serial errors are only logged; reading and parsing carry on.
                    LogUtil.LogError(new Exception(string.Format("串口接收到一个错误,类型为{0}", e.EventType)));
                };

            port.DataReceived += delegate
                {
                    // DataReceived is raised on a thread-pool thread; Append takes the lock that
                    // guards the shared buffer and flags. Overlapping events drain the port one at
                    // a time, so the bytes are appended in the order they were read.
                    lock (port)
                    {
                        // The loop drains every byte available now, not just one packet, so
                        // several packets that arrive together are all framed.
                        while (port.BytesToRead > 0)
                        {
                            var nextByte = Convert.ToByte(port.ReadByte());
                            // Bytes are passed on one at a time because ReceiverManager frames
                            // packets byte by byte.
                            ReceiverManager.Append(nextByte);
                        }
                    }
                };
            // A failure to open the port is only logged. The server keeps running and simply
            // receives no readings.
            OpenSerialPort();
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        private static void CloseSerialPort()
        {
            try
            {
                // Any exception from Close is logged with the port name and not rethrown.
                port.Close();
                LogUtil.LogLine(string.Format("关闭串口{0}成功", Config.PortName));
            }
            catch (Exception ex)
            {
                LogUtil.LogError(string.Format("关闭串口{0}失败:{1}", Config.PortName, ex.Message));
            }
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        private static void OpenSerialPort()
        {
            try
            {
                port.Open();
                LogUtil.LogLine(string.Format("连接串口{0}成功", Config.PortName));
            }
            catch (Exception ex)
            {
                LogUtil.LogError(string.Format("连接串口{0}失败:{1}", Config.PortName, ex.Message));
            }
        }

        /// <summary>
        /// 配置类
        /// </summary>
        class _Config
        {
            /// <summary>
            /// 后来定义的,配置对象的实例模式,是针对某一类程序有单一配置要求得模式,主要区别在于配置项中,将配置实例化的过程提出来定义
            /// </summary>
            public static _Config Instance = new _Config();

            /// <summary>
            /// 构造函数
            /// </summary>
            public _Config()
            {
            }

            /// <summary>
            /// 端口
            /// </summary>
            public string PortName { get; set; }

            /// <summary>
            /// 波特率
            /// </summary>
            public int BaudRate { get; set; }

            /// <summary>
            /// 数据位
            /// </summary>
            public int? DataBits { get; set; }

            /// <summary>
            /// 一次数据包的字节长度
            /// </summary>
            public int DataLength { get; set; }

            /// <summary>
            /// 包起始字节
            /// </summary>
            public byte BeginByte { get; set; }

            /// <summary>
            /// 服务端口
            /// </summary>
            public int ServicePort { get; set; }

            /// <summary>
            /// 友好数据格式字符串
            /// </summary>
            public string Format { get; set; }

            /// <summary>
            /// 解析字节成数据的方式
            /// 常用的称量器型号
            /// </summary>
            public string DataSource { get; set; }

            /// <summary>
            /// 数据类型
            /// </summary>
            public string DataType { get; set; }

            /// <summary>
            /// 服务类型:WebSocket或Comet
            /// </summary>
            public string ServiceType { get; set; }

            /// <summary>
            /// 串口校验项,对于某些称量设备需要该配置,支持Odd\Even,不配置或者不支持的值将设置为None
            /// </summary>
            public string Parity { get; set; }

            /// <summary>
            /// 数据延迟响应秒数,即检测到数据有变更后经过该配置的秒数后才给出数据响应,从检测到数据变更后数据开始发生变化则重新计算延迟时间
            /// 该功能主要用于后端接收完消息后无限轮询响应一定的时间后需要冷却1-2s在开始响应
            /// </summary>
            public int? Delay { get; set; }

            /// <summary>
            /// 是否只返回稳定的数据,主要用于地磅这一类显示器数据不稳定且显示器本身没有稳定标志的设备使用
            /// 之所以将该配置只有同延迟配置合用,因为只配置稳定判断而没有延迟时显示器刚检测到数据稳定可能显
            /// 示器还是没有到达稳定位置,比如车过称量平台失去平衡显示器上的数据将出现短暂的数据摆动
            /// 仅限合用的子原因是单独使用导致精确定确保数据稳定的参数比较大就会导致数据响应问题
            /// </summary>
            public int? OnlySteady { get; set; }
        }

        /// <summary>
        /// 接收数据管理器
        /// </summary>
        class ReceiverManager
        {
            /// <summary>
            /// 是否允许接收数据
            /// </summary>
            private static bool _enableReceiveData;

            /// <summary>
            /// 是否正在暂停接受数据
            /// </summary>
            private static bool _isDelaying;

            /// <summary>
            /// 是否等待零称
            /// </summary>
            private static bool _waitingZero;

            /// <summary>
            /// 暂停开始时间
            /// </summary>
            private static DateTime? _startDelayTime;

            /// <summary>
            /// 重启数据接收
            /// </summary>
            /// <param name="enableReceiveData"></param>
            private static void RestartReceive(bool enableReceiveData)
            {
                // Clears any partial packet. It is called with true whenever a begin byte arrives,
                // so a begin byte in the middle of a packet throws away the bytes gathered so far
                // and starts over.
                readBuffer.Clear();
                _enableReceiveData = enableReceiveData;
            }

            /// <summary>
            /// 附加数据并开始解析数据
            /// </summary>
            /// <param name="data"></param>
            public static void Append(byte data)
            {
                // Locks readBuffer, the list that holds the current partial packet, for the whole
                // append, including any parsing and sending it triggers.
                lock (readBuffer)
                {
                    _AppendData(data);
                }
            }

            /// <summary>
            /// 附加数据
            /// </summary>
            /// <param name="data"></param>
            private static void _AppendData(byte data)
            {
                /* 数据开始接收标志判断并恢复数据接收标志 */
                if (data == Config.BeginByte)
                {
                    // The begin byte itself is not stored; only the DataLength bytes after it form
                    // the packet.
                    RestartReceive(true);
                }
                else
                {
                    // Bytes before the first begin byte are dropped here, and so are bytes after a
                    // completed packet until the next begin byte.
                    if (!_enableReceiveData)
                    {
                        return;/*如果没有开始接收数据则不进行数据解析*/
                    }
                    /*开始填充数据*/
                    {
                        // Example: with DataLength 8, the begin byte plus eight more bytes make a
                        // packet, and the eighth of those bytes goes on to the parse step below.
                        readBuffer.Add(data);
                        /*判断是否收到了足够多的数据如果没有则继续收集数据*/
                        if (readBuffer.Count < Config.DataLength)
                        {
                            return;
                        }
                    }

                    /*开始解析数据*/
                    {
                        // The buffer is copied, receiving is switched off and the list is cleared
                        // before parsing. A parser exception or an empty result therefore still
                        // leaves the manager waiting for the next begin byte.
                        var buffer = readBuffer.ToArray();
                        _enableReceiveData = false;
                        readBuffer.Clear();
                        string message;
                        // An empty string from a parser means there is nothing to show (a bad
                        // value, or a reading held back as unsteady or delayed). It is not sent,
                        // so it never resets ClearMsgTask's timer.
                        if (TryParseMessage(buffer, out message) && !string.IsNullOrEmpty(message))
                        {
                            SendMessage(message);
                        }
                    }
                }
            }

            /// <summary>
            /// 尝试解析信息
            /// </summary>
            /// <param name="buffer"></param>
            /// <param name="message"></param>
            /// <returns></returns>
            private static bool TryParseMessage(byte[] buffer, out string message)
            {
                try/*根据配置的规则使用指定方法解析数据*/
                {
                    /*根据数据解析方案解析数据得到可以数据展示的字符串*/
                    switch (Config.DataSource)
                    {
                        // Each of the XK3124 and XK3190A9 parsers serves two model names. A parser
                        // exception, such as one from a packet shorter than the indexes it reads,
                        // lands in the catch below.
                        case "XK3139":
                        case "XK3124":
                            message = FormatBaseXk3124(buffer);
                            break;
                        case "DDI200":
                        case "XK3190A9":
                            message = FormatBaseXk3190A9(buffer);
                            break;
                        case "XK3190-D2+":
                            message = FormatBaseXk3190D2(buffer);
                            break;
                        case "XK3190A1":
                            message = FormatBaseXk3190A1(buffer);
                            break;
                        // This is reached only with a name outside Source, which _Main and
                        // ReadSerialPort both reject before reading starts.
                        default:
                            message = "";
                            LogUtil.LogError(string.Format("未知的数据来源:{0}", Config.DataSource));
                            return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    message = string.Empty;
                    // The raw packet is logged as Base64 because it may contain non-printable
                    // bytes.
                    LogUtil.LogError(string.Format("使用数据来源{0}解析数据{1}时出现错误:{2}", Config.DataSource, Convert.ToBase64String(buffer), e));
                    return false;
                }
            }

            /// <summary>
            /// 读取新型信号衰减串口数据
            /// </summary>
            /// <param name="buffer"></param>
            /// <returns></returns>
            private static string FormatBaseXk3190D2(byte[] buffer)
            {
                // The packet text is built with its bytes in reverse order, so the last byte
                // received becomes the first character; for example, the bytes '0','.','2','1'
                // give the text "12.0".
                var newBuffer = new byte[buffer.Length];
                for (int i = 0; i < buffer.Length; i++)
                {
                    newBuffer[i] = buffer[buffer.Length - i - 1];
                }
                var message = System.Text.Encoding.ASCII.GetString(newBuffer);
                object result = null;
                // Only DataType "Decimal" is handled. Any other type leaves result null, so the
                // method logs and returns empty and nothing is sent.
                if (Config.DataType == "Decimal")
                {
                    decimal value;
                    if (Decimal.TryParse(message, out value))
                    {
                        result = value;
                    }
                }
                if (result == null)
                {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", message, Config.DataType));
                    return string.Empty;
                }
                // Unlike the other parsers, with no Format this one returns the reversed text
                // itself rather than the parsed number.
                if (!string.IsNullOrEmpty(Config.Format))
                {
                    message = string.Format(Config.Format, result);
                }
                return message;
            }

            /// <summary>
            /// 读取早期信号衰减串口数据
            /// </summary>
            /// <param name="buffer"></param>
            /// <returns></returns>
			private static string FormatBaseXk3124(byte[] buffer)
            {
                // The packet is read as ASCII and indexed up to character 8: a flag character at
                // 0, sign and steady bits at 1, and six weight characters at 3 to 8. A shorter
                // packet throws, and TryParseMessage logs it.
                var message = System.Text.Encoding.ASCII.GetString(buffer);
                var result = new System.Text.StringBuilder();
                var signB = message[1];/*符号位和稳定标记 稳定位*/
                // The low three bits of the first character, minus 2, give the number of decimal
                // places. For example, low bits of 5 give 3, so the digits "001234" become
                // "001.234"; low bits of 2 or less give no decimal point.
                int pointNum = (message[0] & 7) - 2;/*小数点标记*/
                // In the second character, bit 1 clear means a positive weight and bit 3 clear
                // means a steady reading.
                var plus = (signB >> 1 & 1) == 0;/*符号位*/
                var steady = (signB >> 3 & 1) == 0;/*稳定标志0稳定1不稳定*/
                var dataBytes = new char[6];
                for (var i = 0; i < 6; i++)
                {
                    dataBytes[i] = message[i + 3];
                }

                if (pointNum > 0)
                {
                    for (var i = 0; i < 6 - pointNum; i++)
                    {
                        result.Append(dataBytes[i]);
                    }
                    result.Append('.');
                    for (var i = 0; i < pointNum; i++)
                    {
                        result.Append(dataBytes[6 - pointNum + i]);
                    }
                }
                else
                {
                    foreach (var aChar in dataBytes)
                    {
                        result.Append(aChar);
                    }
                }
                // Trim removes surrounding spaces. A leading '.' gets a 0 in front of it, a '.'
                // left at the end is removed, and the minus sign is added last.
                var resultString = result.ToString().Trim();
                if (resultString.IndexOf('.') == 0)
                {
                    resultString = resultString.Insert(0, "0");
                }
                if (resultString.IndexOf('.') == resultString.Length - 1)
                {
                    resultString = resultString.Replace(".", "");
                }
                if (!plus)
                {
                    resultString = resultString.Insert(0, "-");
                }
                // Example: "001.234" with the sign bit set becomes "-001.234", which
                // Decimal.TryParse reads as -1.234.
                decimal? resultNumber = null;
                if (Config.DataType == "Decimal")
                {
                    decimal value;
                    if (Decimal.TryParse(resultString, out value))
                    {
                        resultNumber = value;
                    }
                }
                if (resultNumber == null)
                {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", resultString, Config.DataType));
                    return string.Empty;
                }
                /*尝试进行延迟处理来处理数据变更后未及时稳定的情况*/
                DelaySomeTime(resultNumber);
                // Without Format, the parsed number is sent as it is, and nothing is logged.
                if (!string.IsNullOrEmpty(Config.Format))
                {
                    // The log line is written for every parsed reading, including readings that
                    // are then blanked as unsteady or delayed.
                    message = string.Format(Config.Format, resultNumber);
                    LogUtil.LogLine(string.Format("数据:{0} 稳定:{1} 延迟:{2}", message, steady, _isDelaying));
                }
                else
                {
                    message = resultNumber.ToString();
                }
                // OnlySteady 1 blanks unsteady readings; any other value, or null, lets them
                // through.
                if (Config.OnlySteady == 1 && !steady)
                {
                    message = string.Empty;
                }
                // While a delay is running, every reading is suppressed, steady or not. The
                // reading on which DelaySomeTime ends the delay is itself returned.
                return _isDelaying ? string.Empty : message;
            }

            /// <summary>
            /// 延迟接收数据
            /// </summary>
            /// <param name="result"></param>
            private static void DelaySomeTime(decimal? result)
            {
                // With no Delay configured, readings are never held back and the delay flags stay
                // untouched.
                if (Config.Delay == null)
                {
                    return;
                }
                // _waitingZero is set when a delay ends. A reading at or below zero clears it, so
                // the next positive weight starts a fresh delay.
                if (_waitingZero && result <= 0)
                {
                    _waitingZero = false;
                }
                // Readings at or below zero, and positive readings after a completed delay,
                // neither start nor advance the delay. A zero reading during a running delay does
                // not end it either.
                if (_waitingZero || result <= 0)
                {
                    return;
                }
                // Example with Delay 2: a first positive reading at 0 s starts the delay and is
                // suppressed, and so is a reading at 1 s. The first reading at 2 s or later ends
                // the delay and is sent. After that, positive readings are sent at once until the
                // scale drops to zero or below.
                if (!_isDelaying)
                {
                    /*首次发现数据非0时开启延时模式*/
                    _isDelaying = true;
                    _startDelayTime = DateTime.Now;
                }
                else
                {
                    var elapsed = DateTime.Now - _startDelayTime;
                    // elapsed is null only if _startDelayTime is null while a delay is marked
                    // active; in that case the delay is simply switched off.
                    if (elapsed != null)
                    {
                        if (elapsed.Value.TotalSeconds >= Config.Delay)
                        {
                            /*延时时间到达,解除延时并记录事件为0,表示应该等待称量状态回零才允许非零值使用*/
                            _isDelaying = false;
                            _startDelayTime = null;
                            _waitingZero = true;
                        }
                    }
                    else
                    {
                        _isDelaying = false;
                    }
                }
            }

            /// <summary>
            /// 读取XK3190A1串口数据
            /// </summary>
            /// <param name="buffer"></param>
            /// <returns></returns>
            private static string FormatBaseXk3190A1(byte[] buffer)
            {
                // The first and last characters are dropped, the next six become the integer part
                // and the rest the fraction, and the result is parsed with the invariant culture.
                // For example, a packet "X001234500Y" gives "001234.500", which is returned as
                // "1234.500" because decimal keeps its scale. DataType and Format are not applied,
                // and a parse failure throws to TryParseMessage.
                var message = System.Text.Encoding.ASCII.GetString(buffer);
                var result = string.Empty;
                if (!string.IsNullOrEmpty(message))
                {
                    message = message.Substring(1, message.Length - 2);
                    var firstString = message.Substring(0, 6);
                    var secondString = message.Substring(6);
                    message = decimal.Parse(firstString + '.' + secondString, System.Globalization.CultureInfo.InvariantCulture).ToString();
                }
                return message;
            }

            /// <summary>
            /// 读取近期信号衰减串口数据
            /// </summary>
            /// <param name="buffer"></param>
            /// <returns></returns>
            private static string FormatBaseXk3190A9(byte[] buffer)
            {
                string message = System.Text.Encoding.ASCII.GetString(buffer);

                string actualWeight;
                // The low four bits of character 7 give the number of decimal places, characters 1
                // to 6 hold the weight, and a '-' at character 0 gives the sign. A packet shorter
                // than eight characters throws.
                var floatIndex = message[7] & 0x0F;
                actualWeight = message.Substring(1, 6).Trim();
                actualWeight = InsertDot(actualWeight, floatIndex);
                if (message[0] == '-')
                {
                    actualWeight = actualWeight.Insert(0, "-");
                }
                decimal? result = null;
                if (Config.DataType == "Decimal")
                {
                    decimal value;
                    if (Decimal.TryParse(actualWeight, out value))
                    {
                        result = value;
                    }
                }
                if (result == null)
                {
                    LogUtil.LogError(string.Format("串口接收到的数据{0}不能转换为所期望的类型{1}", actualWeight, Config.DataType));
                    return string.Empty;
                }
                if (!string.IsNullOrEmpty(Config.Format))
                {
                    message = string.Format(Config.Format, result);
                }
                else
                {
                    // Without Format, the parsed weight is sent, not the packet with its flags.
                    message = result.ToString();
                }
                return message;
            }

            /// <summary>
            /// 根据dot bit插入小数点
            /// </summary>
            /// <param name="weight"></param>
            /// <param name="dotBits"></param>
            /// <returns></returns>
            private static string InsertDot(string weight, int dotBits)
            {
                // Leading zeros and then spaces are stripped. When there is a decimal point to
                // place, the string is left-padded with zeros to at least dotBits characters
                // before the point goes in. For example, "001234" with 2 gives "12.34", and
                // "000005" with 3 gives "005", then ".005", then "0.005". An all-zero weight with
                // dotBits above 0 gives "0".
                string resultString = weight.TrimStart('0');
                resultString = resultString.Trim();
                if (dotBits > 0)
                {
                    if (string.IsNullOrEmpty(resultString))
                    {
                        return "0";
                    }
                    resultString = resultString.PadLeft(dotBits, '0');
                    resultString = resultString.Insert(resultString.Length - dotBits, ".");
                }
                if (resultString.IndexOf(".", StringComparison.Ordinal) == 0)
                {
                    resultString = resultString.Insert(0, "0");
                }
                return resultString;
            }

            /// <summary>
            /// 接收数据的缓存
            /// </summary>
            private static readonly List<byte> readBuffer = new List<byte>();
        }
    }
}
