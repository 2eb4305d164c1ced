/*
 * DoEvents lets a waiting caller keep its WPF dispatcher pumping. It pushes a nested
 * DispatcherFrame that runs queued work until ExitFrames, posted at Background priority, clears
 * Continue.
 */
using System;
using System.Windows.Threading;
using System.Security.Permissions;
using System.Security.Principal;
namespace CutupClient.Utils
{
    public static class DispatcherHelper
    {

        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                                                  new DispatcherOperationCallback(ExitFrames), frame);
            try
            {
                // An InvalidOperationException from PushFrame is swallowed, so the call returns
                // without pumping.
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException) {
            }
        }

        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;

            return null;
        }
    }
}
