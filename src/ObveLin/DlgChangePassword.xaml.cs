/*
 * Lets the user change the password of the local SQL Server Compact data file. The OK handler
 * first runs CheckPassword on the old password and then on the new pair. CheckPassword shows its
 * own warnings, resets the password boxes and asks for confirmation. Once both pass, the handler
 * opens the engine with the old password and compacts the file under the new one. If an auto-login
 * password is remembered, it is replaced by the new one in DPAPI-protected form. Failures are
 * turned into messages by exception type and leave the dialog open for another try.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Y_Product;

namespace ObveLin
{
    public partial class DlgChangePassword : Window
    {
        #region 构造函数和属性

        public DlgChangePassword()
        {
            InitializeComponent();
        }

        #endregion

        #region 事件处理函数

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // The old password is checked first, and the check short-circuits, so the new-password
            // checks and the confirmation prompt run only when the old password contains neither a
            // quote nor a semicolon.
            if (!CheckPassword(pwbOrgPwd.Password, true)
                || !CheckPassword(pwbNewPwd1.Password, false))
            {
                return;
            }

            // The old password is inserted directly into the connection string, which is why
            // CheckPassword rejects ';' (the keyword separator) and '\'' (a quoting character) in
            // both passwords.
            var connectionString = string.Format("Data Source=|DataDirectory|\\{0};Password={1};",
                App.RAWDB, pwbOrgPwd.Password);
            try
            {
                using (var engine = new System.Data.SqlServerCe.SqlCeEngine(connectionString))
                {
                    var db = DataManager.GetSingleton();
                    db.SaveAndBackup("");
                    // Compact with a destination connection string rewrites the database under the
                    // new password, and a wrong old password shows up here as a SqlCeException.
                    // pwbNewPwd2 can be used because CheckPassword has already required it to
                    // equal pwbNewPwd1.
                    engine.Compact("Password=" + pwbNewPwd2.Password);

                    // 尝试替换自动登录密码
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.loginPassword))
                    {
                        // This is rewritten only when a password was already remembered, so a user
                        // who never chose auto-login does not get it now.
                        Properties.Settings.Default.loginPassword = ProtectPassword(pwbNewPwd2.Password);
                        Properties.Settings.Default.Save();
                    }

                    MessageBox.Show("登录密码已更换！应用程序即将关闭。",
                        "更换密码", MessageBoxButton.OK, MessageBoxImage.Information);

                    // Setting DialogResult closes the dialog and reports success to the caller,
                    // while the catch blocks leave it unset so the user can retry.
                    DialogResult = true;
                }
            }
            catch (System.Data.SqlServerCe.SqlCeException)
            {
                // Any engine error is reported to the user as a wrong old password.
                MessageBox.Show("原密码错误！", "更换密码出错", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (ArgumentException)
            {
                // An ArgumentException is taken to mean the connection string parser rejected the
                // new password.
                MessageBox.Show("密码字符不合法，请改用其它密码！", "更换密码出错", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "更换密码出错，尝试其它密码", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// Uses DPAPI with CurrentUser scope, so only the same Windows account can recover the
        /// password, and Base64 makes the bytes fit the string setting that DlgLogin reads back.
        /// </summary>
        private static string ProtectPassword(string password)
        {
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null,
                DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// When isOrgNew is true the old password is validated, and when it is false the new pair
        /// is. Every false return comes after a warning and a reset of the relevant boxes. A
        /// forbidden character in the old password is reported as a wrong password rather than as a
        /// bad character.
        /// </summary>
        private bool CheckPassword(string pwd, bool isOrgNew)
        {
            if (pwd.Contains('\''))
            {
                if (isOrgNew)
                {
                    MessageBox.Show("原密码错误！", "更换密码", MessageBoxButton.OK, MessageBoxImage.Warning);
                    pwbOrgPwd.Clear();
                    pwbOrgPwd.Focus();
                }
                else
                {
                    MessageBox.Show("新密码不能含有“'”！", "更换密码", MessageBoxButton.OK, MessageBoxImage.Warning);
                    pwbNewPwd1.Clear();
                    pwbNewPwd2.Clear();
                    pwbNewPwd1.Focus();
                }

                return false;
            }

            if (pwd.Contains(';'))
            {
                if (isOrgNew)
                {
                    MessageBox.Show("原密码错误！", "更换密码", MessageBoxButton.OK, MessageBoxImage.Warning);
                    pwbOrgPwd.Clear();
                    pwbOrgPwd.Focus();
                }
                else
                {
                    MessageBox.Show("新密码不能含有“;”！", "更换密码", MessageBoxButton.OK, MessageBoxImage.Warning);
                    pwbNewPwd1.Clear();
                    pwbNewPwd2.Clear();
                    pwbNewPwd1.Focus();
                }

                return false;
            }

            if (!isOrgNew
                && pwbNewPwd1.Password != pwbNewPwd2.Password)
            {
                MessageBox.Show("两次输入的新密码不一致！", "更换密码", MessageBoxButton.OK, MessageBoxImage.Warning);
                pwbNewPwd1.Clear();
                pwbNewPwd2.Clear();
                pwbNewPwd1.Focus();

                return false;
            }

            if (isOrgNew)
            {
                return true;
            }

            // Length 0 passes, while lengths 1 to 5 fail, so "abc" is rejected but an empty new
            // password is accepted.
            if (pwd.Length < 6 && pwd.Length != 0)
            {
                MessageBox.Show("新密码的长度不宜短于6位！", "更换密码", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            var tips = "您确定要更换登录密码吗？更换后将关闭应用程序，此后如有需要请手动重启。";
            // Cancelling the confirmation aborts before the database is touched.
            if (MessageBoxResult.Cancel == MessageBox.Show(tips, "更换密码确认",
                MessageBoxButton.OKCancel, MessageBoxImage.Question))
            {
                return false;
            }

            return true;
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus starts on the old-password box.
            FocusManager.SetFocusedElement(this, this.pwbOrgPwd);
        }


    }
}
