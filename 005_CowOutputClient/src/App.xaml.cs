/*
 * Sets up the application. At startup it sends Trace output to a log file named by date, in a
 * folder next to the executable, calls LoginUtil.InitRpc, and then names MainWindow.xaml as the
 * first window. Any exception left unhandled on the UI thread is shown with WindowUtil.Err and
 * marked handled, so the app keeps running.
 */
using CowOutputClient.Utils;
using System;
using System.IO;
using System.Windows;
using Update.Utils;
using System.Diagnostics;
namespace CowOutputClient
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {

            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
        }

        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            WindowUtil.Err(e.Exception.ToString());
            // Marking the exception handled stops it from going on to end the application after
            // the error box closes.
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // init runs first, so the trace listener exists before InitRpc or any window writes to
            // the log.
            init();

            LoginUtil.InitRpc();

            StartupUri = new Uri("MainWindow.xaml", UriKind.RelativeOrAbsolute);
        }

        private void init()
        {
            //创建日志目录
            string file = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            string dir = new FileInfo(file).Directory.FullName;

            // The logs folder is resolved from the executable's location, not from the current
            // working directory.
            string logDir = System.IO.Path.Combine(dir, "logs");
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }
            //创建日志文件
            string fileName = string.Format("{0:yyyyMMdd}.log", DateTime.Now);
            // The name comes from the date at launch, so a session that runs past midnight keeps
            // writing to the earlier day's file.
            string logFile = System.IO.Path.Combine(logDir, fileName);

            //设置日志文件保存
            Trace.Listeners.Clear();
            // The earlier Clear removes the default listener, so Trace output goes only to this
            // file. AutoFlush writes each message to disk straight away.
            Trace.Listeners.Add(new TextWriterTraceListener(logFile));
            Trace.AutoFlush = true;
        }
    }
}
