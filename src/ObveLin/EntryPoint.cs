/*
 * Entry point that passes the command-line arguments to the single-instance wrapper, which then
 * starts the WPF application.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging; //BitmapImage
using System.Windows.Media; //SolidColorBrush                          
using System.Windows.Controls; //Image
using System.Windows.Shapes; //Ellipse,Line
using System.Windows.Media.Effects;
using ObveLin;
using Microsoft.VisualBasic.ApplicationServices;

namespace ObveLin
{
    public class EntryPoint
    {
        /// <summary>
        /// WPF needs its UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            SingleInstanceApplicationWrapper wrapper = new SingleInstanceApplicationWrapper();
            wrapper.Run(args);
        }
    }

}
