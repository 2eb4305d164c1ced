/*
 * Static helpers that show message boxes with fixed captions, open a plain modeless window that
 * shows a string, and let a window be dragged with the left mouse button. App uses Err to report
 * unhandled exceptions.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace CowOutputClient.Utils
{
    public static class WindowUtil
    {
        public static Window ShowWindow(String title, String content)
        {
            Window window = new Window();
            window.Title = title;
            window.Content = content;
            // Show is modeless, so the method returns the open window right away.
            window.Show();
            return window;
        }

        public static void Msg(String title, String content)
        {
            // MessageBox.Show takes the message first and the caption second, hence the reversed
            // order of the arguments.
            MessageBox.Show(content,title);
        }

        public static MessageBoxResult Inf(String content)
        {
            return MessageBox.Show(content, "提示信息");
        }

        public static MessageBoxResult Err(String content)
        {
            return MessageBox.Show(content, "错误信息");
        }

        public static MessageBoxResult Warn(String content)
        {
            return MessageBox.Show(content, "警告信息");
        }

        #region 拖动
        public static void WindowDragMove(this Window window)
        {
            // Each call adds another MouseMove handler. The window can then be dragged from any
            // point while the left button is held.
            window.MouseMove += new MouseEventHandler(windowMove);
        }

        private static void windowMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                ((Window)sender).DragMove();
        }
        #endregion
    }
}
