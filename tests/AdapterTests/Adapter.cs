/*
 * The constructor copies the build output to a temporary folder, links two ptys with socat, picks
 * a port, writes the adapter's config and waits for the adapter to start. Tests then write frames
 * through Feed and read the adapter's console through Output; Dispose stops both processes and
 * deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace AdapterTests
{
    /// <summary>
    /// The built adapter started as a process, as a user would, with a config file written for it,
    /// on a socat pty pair and a free loopback port. Dispose ends both.
    /// </summary>
    sealed class Adapter : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "adapter_" + Guid.NewGuid().ToString("N"));
        readonly Process _socat, _adapter;
        readonly StringBuilder _output = new StringBuilder();

        public int Port { get; }

        public Adapter(string dataSource, string serviceType, int dataLength, string beginHex, string format = "{0:0.00}")
        {
            var appDir = Path.Combine(_dir, "app");
            Directory.CreateDirectory(appDir);
            // The build's folder comes from an assembly metadata entry keyed AdapterDir; Single
            // throws if that entry is missing or repeated.
            var built = typeof(Adapter).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "AdapterDir").Value;
            foreach (var file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(appDir, Path.GetRelativePath(built, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            // socat joins two ptys: the adapter opens scale as its serial port, and bytes written
            // to feed come out there.
            _socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={_dir}/scale pty,raw,echo=0,link={_dir}/feed") { UseShellExecute = false });
            // Waits up to 5 seconds (50 tries of 100 ms) for socat to create both links, then goes
            // on either way.
            for (int i = 0; i < 50 && !(File.Exists(Path.Combine(_dir, "scale")) && File.Exists(Path.Combine(_dir, "feed"))); i++)
                Thread.Sleep(100);

            // Binding port 0 lets the system choose a free loopback port; the listener is stopped
            // again so the adapter can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            File.WriteAllText(Path.Combine(appDir, "SerialPortWebSocketAdapter.dll.config"), $@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <appSettings>
    <add key=""PortName"" value=""{_dir}/scale"" />
    <add key=""BaudRate"" value=""9600"" />
    <add key=""DataLength"" value=""{dataLength}"" />
    <add key=""DataType"" value=""Decimal"" />
    <add key=""BeginHexNumber"" value=""{beginHex}"" />
    <add key=""DataSource"" value=""{dataSource}"" />
    <add key=""Format"" value=""{format}"" />
    <add key=""ServiceType"" value=""{serviceType}"" />
    <add key=""ServicePort"" value=""{Port}"" />
  </appSettings>
</configuration>");

            _adapter = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(appDir, "SerialPortWebSocketAdapter.dll"))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            _adapter.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _adapter.BeginOutputReadLine();
            // Waits up to 10 seconds for output containing 连接串口, stopping early if the process
            // exits, as it does on a bad DataSource.
            for (int i = 0; i < 100 && !Output.Contains("连接串口") && !_adapter.HasExited; i++)
                Thread.Sleep(100);
        }

        public string Output
        {
            get { lock (_output) return _output.ToString(); }
        }

        /// <summary>
        /// Not a plain check: reading it blocks up to 10 seconds while waiting for the adapter to
        /// exit.
        /// </summary>
        public bool HasExited => _adapter.WaitForExit(10000);

        /// <summary>Writes a frame (or part of one) into the scale's end of the pty pair.</summary>
        public void Feed(string bytes)
        {
            using (var feed = new FileStream(Path.Combine(_dir, "feed"), FileMode.Open, FileAccess.Write))
                feed.Write(Encoding.ASCII.GetBytes(bytes));
        }

        public void Dispose()
        {
            // Kill(true) ends the adapter's whole process tree; both exits are awaited before the
            // folder is deleted, so no file in it is still held open.
            if (!_adapter.HasExited) _adapter.Kill(true);
            _socat.Kill();
            _adapter.WaitForExit();
            _socat.WaitForExit();
            Directory.Delete(_dir, true);
        }
    }
}
