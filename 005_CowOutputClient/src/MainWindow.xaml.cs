/*
 * Login window: on load it prepares the local database, and on login it checks the credentials,
 * syncs the user list, finds the user by code, sets UserBL.CurrentUser and hands over to
 * OperateWindow. Each failing step shows its error and returns, leaving the window open for
 * another try.
 */
using System.Windows;
using System.Windows.Input;
using CowOutputClient.Utils;
using Update.Utils;
using WeighBusiness.BL;
using WeighBusiness.BO;
using WeighBusiness.Utils;

namespace CowOutputClient
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑：登录
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            //创建本地数据库和数据表
            string error = CreateUtil.CreateDataBaseAndTable();
            // A null or empty string means creation succeeded; after an error the window still
            // opens.
            if (!string.IsNullOrEmpty(error))
                WindowUtil.Err(error);
        }

        private void btnLogin_Click_1(object sender, RoutedEventArgs e)
        {
            string error;
            if (!LoginUtil.Login(txtUserName.Text, txtPassword.Password, out error))
            {
                WindowUtil.Err(error);
                return;
            }
            //同步登录人数据
            WpfUserBL.SyncWpfUser();
            //登录名即员工编码
            WpfUser wpfUser = WpfUserBL.LoadByCode(txtUserName.Text);
            // Passing the login check is not enough: the name must also appear among the synced
            // users.
            if (wpfUser == null)
            {
                WindowUtil.Err("用户“" + txtUserName.Text + "”不是本系统的员工");
                return;
            }
            UserBL.CurrentUser = new User { ERP_User_ID = wpfUser.WpfUser_ID, ERP_User_Name = txtUserName.Text };

            // The new window becomes the main window and is shown before this one closes, so there
            // is always an open window and the application keeps running.
            Application.Current.MainWindow = new OperateWindow();
            Application.Current.MainWindow.Show();
            this.Close();
        }

        private void btnClose_Click_1(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
