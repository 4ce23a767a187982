/*
 * Uses the Visual Basic single-instance application base to allow only one running copy. The first
 * launch shows a splash screen, then creates and runs the WPF App. Run blocks until that App
 * exits, and OnStartup then returns false so no Windows Forms main form starts. Any later launch
 * only shows a warning message.
 */
using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;
using ObveLin;

namespace ObveLin
{
    public class SingleInstanceApplicationWrapper : WindowsFormsApplicationBase
    {
        /// <summary>
        /// Holds a reference to the WPF App for as long as it runs.
        /// </summary>
        private App wpfApp;
        /// <summary>
        /// 构造函数，设置应用程序为单一实例    
        /// </summary>
        public SingleInstanceApplicationWrapper()
        {
            // 设置应用程序为单一实例应用程序
            this.IsSingleInstance = true;
        }
        // 系统首次加载单一实例程序时（Single-Instance Application）就调用此方法来启动应用程序
        // 可以访问命令行参数等启动参数
        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            // 先调用基类的方法
            base.OnStartup(eventArgs);
            // 显示启动屏幕
            SplashScreen splashScreen = new SplashScreen("Images/MIRENIX.png");
            // With autoClose set to true, the splash screen closes on its own after the
            // application has loaded.
            splashScreen.Show(true);
            // 创建WPF的Application对象，运行程序
            wpfApp = new App();
            // 初始化应用程序
            wpfApp.InitializeComponent();
            // 运行应用程序，显示界面
            wpfApp.Run();
            // 返回false，不再启动Windows Forms的主窗体
            return false;
        }
        // 当已经有一个实例在运行，并且用户又试运行了应用程序时，就会触发这个事件
        // 可以访问新实例的命令行参数等参数
        // 可以利用这个方法来对之前启动的实例进行响应，如：把这个实例窗口激活
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            // 先调用基类的方法
            base.OnStartupNextInstance(eventArgs);
            // 显示MessageBox
            MessageBox.Show("已有实例在运行！本程序每次只运行一个实例。", System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
        }
    }
}
