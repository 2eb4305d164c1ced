/*
 * Supplies a window's caption buttons as a user control that acts on whichever Window contains it.
 * Two dependency properties hide the minimize and maximize buttons and move minimize by changing
 * its margin. IsMaximize drives the window state and raises PropertyChanged for the tooltip and
 * the two icon visibilities bound in XAML. On load the control matches the window's current state
 * and listens to StateChanged, so changes made by other means also refresh those bindings.
 * PreCloseRequest can cancel a close.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CowOutputClient
{
    public partial class CaptionBarButton : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Called before closing; returning false keeps the window open. With several subscribers,
        /// only the last one's return value decides.
        /// </summary>
        public event Predicate<object> PreCloseRequest;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match a public property name exactly, or the bindings will not
        /// refresh.
        /// </summary>
        public void Notify(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        #region CanMaximize
        public static readonly DependencyProperty CanMaximizeProperty =
            DependencyProperty.Register("CanMaximize", typeof(bool), typeof(CaptionBarButton), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnCanMaximizePropertyChanged)));

        public bool CanMaximize
        {
            get { return (bool)GetValue(CanMaximizeProperty); }
            set { SetValue(CanMaximizeProperty, value); }
        }
        private static void OnCanMaximizePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CaptionBarButton captionBtn = obj as CaptionBarButton;
            // Hidden keeps the maximize button's layout space. The minimize button's right margin
            // drops from 60 to 30 instead, which moves it over by 30 units.
            captionBtn.btnMaximize.Visibility = captionBtn.CanMaximize ? Visibility.Visible : Visibility.Hidden;
            captionBtn.btnMinimize.Margin = captionBtn.CanMaximize ? new Thickness(0, 0, 60, 0) : new Thickness(0, 0, 30, 0);
        }
        #endregion

        #region CanMinimize
        public static readonly DependencyProperty CanMinimizeProperty =
            DependencyProperty.Register("CanMinimize", typeof(bool), typeof(CaptionBarButton), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnCanMinimizePropertyChanged)));

        public bool CanMinimize
        {
            get { return (bool)GetValue(CanMinimizeProperty); }
            set { SetValue(CanMinimizeProperty, value); }
        }
        private static void OnCanMinimizePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CaptionBarButton captionBtn = obj as CaptionBarButton;
            captionBtn.btnMinimize.Visibility = captionBtn.CanMinimize ? Visibility.Visible : Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// Looked up on every access. GetWindow returns null until the control sits inside a
        /// window, which is why the callers below check for null.
        /// </summary>
        Window CurWindow
        {
            get
            {
                return Window.GetWindow(this);
            }
        }

        /// <summary>
        /// The setter changes the window state and then notifies the three bound properties that
        /// are worked out from it.
        /// </summary>
        bool IsMaximize
        {
            get
            {
                if (CurWindow != null)
                    return Window.GetWindow(this).WindowState == WindowState.Maximized;
                return false;
            }
            set
            {
                if (CurWindow != null)
                    CurWindow.WindowState = value ? WindowState.Maximized : WindowState.Normal;

                Notify("MaximizeToolTip");
                Notify("PathMaximizeVisibility");
                Notify("PathNormalVisibility");
            }
        }

        #region bind
        public string MaximizeToolTip
        {
            get { return IsMaximize ? "还原" : "最大化"; }
        }
        public Visibility PathMaximizeVisibility
        {
            get { return IsMaximize ? Visibility.Visible : Visibility.Hidden; }
        }
        public Visibility PathNormalVisibility
        {
            get { return IsMaximize ? Visibility.Hidden : Visibility.Visible; }
        }
        #endregion

        public CaptionBarButton()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber, the window closes at once.
            if (PreCloseRequest == null || PreCloseRequest(this))
                CurWindow.Close();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            CurWindow.WindowState = WindowState.Minimized;
        }

        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            IsMaximize = !IsMaximize;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (CurWindow != null)
            {
                // Assigning here matches a window that opens maximized and also raises the first
                // notifications.
                IsMaximize = CurWindow.WindowState == WindowState.Maximized;
                // Covers state changes not made through this control's buttons, so the icons and
                // tooltip stay in step with the window.
                CurWindow.StateChanged += (s, args) =>
                {
                    Notify("MaximizeToolTip");
                    Notify("PathMaximizeVisibility");
                    Notify("PathNormalVisibility");
                };
            }
        }
    }
}
