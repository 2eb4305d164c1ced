/*
 * xUnit tests that drive a real adapter process per case: frames go in through the pty with Feed,
 * and readings come back over a WebSocket or a Comet HTTP request. Each test builds its own
 * Adapter with the DataSource, frame length and begin byte under test, and disposing it ends the
 * processes.
 */
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace AdapterTests
{
    public class AdapterTests
    {
        static ClientWebSocket Connect(Adapter adapter)
        {
            var client = new ClientWebSocket();
            client.ConnectAsync(new Uri("ws://127.0.0.1:" + adapter.Port + "/"), CancellationToken.None).Wait(10000);
            return client;
        }

        /// <summary>The next reading the client is sent (empty clearing messages passed over).</summary>
        static string NextReading(ClientWebSocket client)
        {
            var buffer = new byte[256];
            // One 10-second token covers every receive, so if no reading comes, ReceiveAsync is
            // cancelled and .Result throws an AggregateException that fails the test.
            using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                while (true)
                {
                    var result = client.ReceiveAsync(new ArraySegment<byte>(buffer), timeout.Token).Result;
                    var text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                    // Each ReceiveAsync fills at most the 256-byte buffer, so a longer message
                    // would come back in parts.
                    if (text.Length > 0) return text;
                }
        }

        [Fact]
        public void WebSocketClientReceivesEachFormattedReading()
        {
            using (var adapter = new Adapter("XK3190-D2+", "WebSocket", 7, "3D"))
            using (var client = Connect(adapter))
            {
                adapter.Feed("=5.21000");
                Assert.Equal("12.50", NextReading(client));
                adapter.Feed("=057.300");
                Assert.Equal("3.75", NextReading(client));
            }
        }

        [Fact]
        public void CometRequestWaitsForTheReading()
        {
            using (var adapter = new Adapter("XK3190-D2+", "Comet", 7, "3D"))
            using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            {
                var reading = http.GetStringAsync("http://127.0.0.1:" + adapter.Port + "/");
                // Half a second with no frame and the GET is still pending, which shows the
                // adapter holds the request open until a reading arrives.
                Thread.Sleep(500);
                Assert.False(reading.IsCompleted);
                adapter.Feed("=5.21000");
                Assert.Equal("12.50", reading.Result);
            }
        }

        [Theory]
        // each DataSource branch: a frame that is not a number, then a good frame fed in two parts
        [InlineData("XK3190-D2+", 7, "3D", "=5.2x000", "=5.2", "1000", "12.50")]
        [InlineData("XK3124", 9, "02", "\u000240000ab34", "\u0002400", "001234", "12.34")]
        [InlineData("DDI200", 8, "02", "\u0002+00ab342", "\u0002+00", "12342", "12.34")]
        [InlineData("XK3190A1", 10, "02", "\u0002X0012a450Y", "\u0002X00123", "450Y", "1234.50")]
        public void FramesThatAreNoNumberSendNothingAndCutFramesWaitForTheRest(string dataSource, int dataLength, string beginHex, string notANumber, string firstPart, string rest, string reading)
        {
            using (var adapter = new Adapter(dataSource, "WebSocket", dataLength, beginHex))
            using (var client = Connect(adapter))
            {
                // Writes are 300 ms apart so each reaches the adapter separately; since
                // NextReading returns the first non-empty message, any message sent for the bad
                // frame or for the first part alone would fail the assertion.
                adapter.Feed(notANumber);
                Thread.Sleep(300);
                adapter.Feed(firstPart);
                Thread.Sleep(300);
                adapter.Feed(rest);
                Assert.Equal(reading, NextReading(client));
            }
        }

        [Theory]
        // with no Format the parsed weight is sent, not the frame with its sign and flag characters
        [InlineData("XK3124", 9, "\u0002400001234")]
        [InlineData("DDI200", 8, "\u0002+0012342")]
        public void WithoutFormatTheParsedWeightIsSent(string dataSource, int dataLength, string frame)
        {
            // format "" writes an empty Format setting into the config.
            using (var adapter = new Adapter(dataSource, "WebSocket", dataLength, "02", format: ""))
            using (var client = Connect(adapter))
            {
                adapter.Feed(frame);
                Assert.Equal("12.34", NextReading(client));
            }
        }

        [Fact]
        public void DataSourceOutsideTheListIsLoggedAndNothingIsServed()
        {
            using (var adapter = new Adapter("XK9999", "WebSocket", 7, "3D"))
            {
                // HasExited waits up to 10 seconds for the process to end on the bad setting.
                Assert.True(adapter.HasExited);
                Assert.Contains("DataSource配置错误", adapter.Output);
                // Nothing listens on the port, so the connect task faults and Wait rethrows its
                // error wrapped in an AggregateException.
                Assert.Throws<AggregateException>(() => new TcpClient().ConnectAsync("127.0.0.1", adapter.Port).Wait(5000));
            }
        }
    }
}
