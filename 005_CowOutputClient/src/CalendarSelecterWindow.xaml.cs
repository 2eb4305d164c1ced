/*
 * Date picker dialog: the first date the user picks becomes Result and closes the window with a
 * true dialog result, which WPF allows only when the window was opened with ShowDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CowOutputClient
{
    /// <summary>
    /// CalendarSelecterWindow.xaml 的交互逻辑：选择日期
    /// </summary>
    public partial class CalendarSelecterWindow : Window
    {
        public CalendarSelecterWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选中的日期
        /// </summary>
        public DateTime Result { get; private set; }

        private void calendar_SelectedDatesChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection also raises this event with no date; that case is ignored and
            // the dialog stays open.
            if (calendar.SelectedDate == null) return;
            Result = calendar.SelectedDate.Value;
            DialogResult = true;
        }
    }
}
