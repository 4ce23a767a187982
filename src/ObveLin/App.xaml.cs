/*
 * Application class for the WPF program. Startup shows the login dialog and opens the main window
 * only after a successful login. EULA loads the licence text from an application resource on first
 * read and caches it in a static field. Unhandled dispatcher exceptions are shown in a message
 * box.
 */
using System;
using System.IO;
using System.Windows;
using ObveLin;


namespace ObveLin {
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        
        #region 常量定义及其他
        public const string POSTFIX = ".ydf";
        public const string RAWDB = "我的流水账.sdf";
        public const string DATADIR = @"H:\编程\C#\工程\Y Product\MIRENIX\";
        #endregion

    	private static string _EULA;

        #region 登录后显示主窗口
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            DlgLogin login = new DlgLogin();
            MainWindow mainWindow;
            // ShowDialog returns a nullable bool, so a null or false result (the dialog was
            // cancelled or closed) also falls through to Shutdown.
            if (login.ShowDialog() == true)
            {
                mainWindow = new MainWindow();
                mainWindow.Show();
                // The return keeps the main window open by skipping the Shutdown call below.
                return;
            }
            Shutdown();
        }
        #endregion

        #region 获得许可协议
        /// <summary>
        /// ///获得许可协议
        /// </summary>
        public static string EULA
        {
            get
            {
                // The text is loaded once, and every later read returns the cached string.
                if (_EULA == null)
                {
                    try
                    {
                        Uri uri = new Uri("./许可协议.txt", UriKind.Relative);
                        var info = System.Windows.Application.GetResourceStream(uri);
                        // Encoding.Default is the system's ANSI code page, so the file has to be
                        // saved in that encoding.
                        using (StreamReader sr = new StreamReader(info.Stream, System.Text.Encoding.Default))
                            _EULA = sr.ReadToEnd();
                        
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show(exp.ToString(), "EULA", MessageBoxButton.OK, MessageBoxImage.Error);
                        // The empty string is cached on failure, so later reads neither retry nor
                        // show the error again.
                        _EULA = string.Empty;
                    }
                    
                }
                return _EULA;
            }
        }
        #endregion

        #region Application_DispatcherUnhandledException异常捕捉


        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Handled is left false, so WPF still treats the exception as unhandled after the
            // message box closes.
            MessageBox.Show(e.Exception.ToString(), System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion

    }
}
