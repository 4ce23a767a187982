/*
 * Login dialog that opens the data file through DataManager's Connect, using either a typed or a
 * remembered password. On load it may first clear the remembered password, then tries automatic
 * login with it, and a plain-text stored value that works is re-saved in DPAPI form. Manual login
 * first runs a date check against a fixed expiry and only then connects. Three consecutive
 * failures disable the login button, and a one-second DispatcherTimer counts down ten seconds
 * before enabling it again. The last-login date kept in settings is shared by the expiry check and
 * SuppressRememberPassword, which both use it to spot a clock set backwards. The dialog can also
 * overwrite the data file with one picked from disk.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Y_Product;

namespace ObveLin
{
    public partial class DlgLogin : Window
    {
        /// <summary>
        /// Seconds left in the lockout countdown, set back to 10 when it reaches zero.
        /// </summary>
        private int m_secondCount = 10;
        /// <summary>
        /// Number of consecutive failed logins, cleared only when the countdown ends.
        /// </summary>
        private int m_times;

        private DispatcherTimer m_counter = new DispatcherTimer();

        public DlgLogin()
        {
            InitializeComponent();

            m_counter.Interval = new TimeSpan(0, 0, 1);
            m_counter.Tick += new EventHandler(dispatcherCounter_Tick);
        }

        #region 事件处理函数

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs before the auto-login below, so a password cleared here is not used.
            SuppressRememberPassword();

            // Vista毛玻璃特技
            if (Environment.OSVersion.Version.Major >= 6) // Vista
            {
                // If glass cannot be extended, a white background replaces the transparent one.
                if (!VistaGlassHelper.ExtendGlass(this, -1, -1, -1, -1))
                {
                    Background = Brushes.White;
                }
            }

            // 标题栏显示版本号
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            var ver = asm.GetName();
            Title += string.Format("v{0}.{1}.{2}.{3}",
                ver.Version.Major, ver.Version.Minor, ver.Version.Build, ver.Version.Revision);

            // 如果之前选择过记住密码，这里自动登录
            string storedPassword = Properties.Settings.Default.loginPassword;
            // A value that is not in protected form comes back unchanged, so password equals
            // storedPassword only for plain-text or empty stored values.
            string password = UnprotectPassword(storedPassword);
            if (!string.IsNullOrEmpty(password)
                && DataManager.GetSingleton().Connect(password))
            {
                // A plain-text stored value has just worked, so it is saved again in protected
                // form and later loads take the decryption path.
                if (password == storedPassword)
                {
                    Properties.Settings.Default.loginPassword = ProtectPassword(password);
                    Properties.Settings.Default.Save();
                }

                // Auto-login succeeded, so the dialog closes without waiting for input.
                DialogResult = true;
                return;
            }

            // 置密码输入框焦点
            pwbPassword.Focus();
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // An expired or rejected date check closes the whole dialog with false instead of just
            // refusing this attempt.
            if (!CheckLoginDate())
            {
                DialogResult = false;
                return;
            }

            if (DataManager.GetSingleton().Connect(pwbPassword.Password))
            {
                // 保存选项
                if (ckbRemember.IsChecked == true && pwbPassword.Password != "")
                {
                    // The password is remembered only when the box is ticked and the password is
                    // non-empty; otherwise any stored value is cleared, so unticking the box
                    // forgets it.
                    Properties.Settings.Default.loginPassword = ProtectPassword(pwbPassword.Password);
                }
                else
                {
                    Properties.Settings.Default.loginPassword = string.Empty;
                }
                Properties.Settings.Default.Save();

                DialogResult = true;
            }
            else
            {
                pwbPassword.Password = "";
                pwbPassword.Focus();

                // Because of the pre-increment, the third failure (m_times becoming 3) disables
                // the button and starts the countdown.
                if (++m_times == 3) // 输错三次
                {
                    btnLogin.IsEnabled = false;
                    m_counter.Start();
                }
            }
        }

        private void dispatcherCounter_Tick(object sender, EventArgs e)
        {
            // The count is decremented before it is shown, so the ticks display 9 down to 0. On
            // the tenth tick the caption is restored and both counters are reset.
            btnLogin.Content = string.Format("登录({0})", --m_secondCount);
            if (m_secondCount == 0)
            {
                btnLogin.IsEnabled = true;
                m_times = 0;
                m_secondCount = 10;
                m_counter.Stop();

                btnLogin.Content = "登录(_L)";
            }
        }

        private void txbHomepage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }

        private void btnLoadDB_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Title = "载入流水账";
            ofd.Filter = string.Format("流水账(*{0})|*{0}", App.POSTFIX);
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var rs = MessageBox.Show("即将覆盖当前流水账，确定继续？",
                    "载入流水账", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                // Cancelling here leaves the current data file untouched.
                if (rs == MessageBoxResult.Cancel)
                {
                    return;
                }

                var dest = DataManager.DataDirectory + "\\" + App.RAWDB;

                try
                {
                    // The overwrite flag is true, so the chosen file replaces the working data
                    // file in place.
                    File.Copy(ofd.FileName, dest, true);
                    pwbPassword.Focus();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "载入流水账", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        #endregion

        #region 私有方法

        private void pwbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter triggers login only while the button is enabled, so the lockout also applies
            // to the keyboard. btnLogin_Click does not read its event args, which is why null is
            // passed.
            if (e.Key == Key.Enter && btnLogin.IsEnabled)
            {
                btnLogin_Click(sender, null);
            }
        }

        private bool CheckLoginDate()
        {
            var endDate = new DateTime(2016, 1, 1);

            if (DateTime.Today >= endDate)
            {
                // Today is recorded even when the software has expired.
                Properties.Settings.Default.loginDate = DateTime.Today;
                Properties.Settings.Default.Save();

                var tips = string.Format("本软件的有效期已过，请通过以下链接之一下载新版本的软件：\n\n{0}：{1}\n{2}：{3}",
                    "1.产品主页", "http://www.vendor.example/pd.jsp?id=6",
                    "2.千易网盘", "http://download.vendor.example");
                var key = Microsoft.VisualBasic.Interaction.InputBox(tips,
                    "更新软件", "", -1, -1);
                // InputBox returns an empty string on Cancel, which the "" case handles, while "1"
                // and "2" open the matching links. Every branch ends with a false return.
                switch (key)
                {
                    case "1":
                        System.Diagnostics.Process.Start("http://www.vendor.example/pd.jsp?id=6");
                        break;
                    case "2":
                        System.Diagnostics.Process.Start("http://download.vendor.example");
                        break;
                    case "":
                        break;
                    default:
                        MessageBox.Show("输入的序号无效！", "更新软件", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                }

                return false;
            }

            var lastLoginDate = Properties.Settings.Default.loginDate;
            // A stored date later than today means the clock moved back, and login is refused. An
            // equal or earlier date is overwritten with today.
            if (lastLoginDate <= DateTime.Today)
            {
                Properties.Settings.Default.loginDate = DateTime.Today;
                Properties.Settings.Default.Save();

                // Days counts whole days left, for example 2 days before expiry gives 2, so the
                // warning appears on every login during the last three days.
                if ((endDate - DateTime.Today).Days <= 3) // 3天后到期
                {
                    var tips = string.Format("本软件将于{0:D}到期，请到相关链接更新软件！\n具体链接可参见程序的【关于】对话框。",
                        endDate);
                    MessageBox.Show(tips, "到期提醒", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                return true;
            }
            else
            {
                MessageBox.Show("请勿提前操作系统的日期！", System.Windows.Forms.Application.ProductName,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        private static string ProtectPassword(string password)
        {
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null,
                DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// A null or empty value is returned as is. A value that is not Base64 (FormatException) or
        /// cannot be decrypted for this user (CryptographicException) is also returned unchanged
        /// and treated as a plain-text password.
        /// </summary>
        private static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return stored;
            }

            try
            {
                var data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null,
                    DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored; // 旧版本保存的密码
            }
            catch (CryptographicException)
            {
                return stored; // 旧版本保存的密码
            }
        }

        private void SuppressRememberPassword()
        {
            // This cut-off is earlier than the expiry in CheckLoginDate. From this date on, the
            // remembered password is dropped and the checkbox is disabled, so login has to go
            // through the manual path and its date check.
            var endDate = new DateTime(2015, 12, 29);

            if (DateTime.Today >= endDate)
            {
                Properties.Settings.Default.loginPassword = null;
                ckbRemember.IsEnabled = false;
            }

            // 尝试绕过系统日期判断
            if (Properties.Settings.Default.loginDate > DateTime.Today)
            {
                // A stored last-login date in the future also drops the remembered password, so
                // auto-login cannot skip the date check.
                Properties.Settings.Default.loginPassword = null;
            }
        }

        #endregion
    }
}
