/*
 * Converts a TypeDirectory into a horizontal StackPanel made of a closed-folder icon and an
 * "ID.title" label. Big_SmallSize chooses a smaller icon and the default font size. Any other
 * value yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Y_Product;

namespace ObveLin
{
    [ValueConversion(typeof(string), typeof(System.Windows.Controls.StackPanel))]
    public class TypeDirectoryItemConverter : System.Windows.Data.IValueConverter
    {
        public bool Big_SmallSize { get; set; }// 控制字体大小
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The "as" cast returns null for both null values and values of another type, so
            // either case gives no panel.
            TypeDirectory td = value as TypeDirectory;
            if (td == null)
            {
                return null;
            }

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
            bi.BeginInit();
            // The relative URI is resolved against the application, so the icon must be included
            // in the application's files.
            bi.UriSource = new Uri("Icons/ClosedFolder.png", UriKind.Relative);
            bi.EndInit();
            img.Source = bi;

            System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
            // Example: an ID of 5 and a title of "Bank" give "5.Bank".
            tb.Text = td.ID + "." + td.title;
            tb.VerticalAlignment = VerticalAlignment.Center;

            System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel();
            sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            sp.Children.Add(img);
            sp.Children.Add(tb);

            // False gives a 16-pixel-wide icon and 14-point text. True gives a 12-pixel icon and
            // keeps the default font size.
            if (Big_SmallSize == false)
            {
                img.Width = 16;
                tb.Margin = new Thickness(2, 0, 2, 0);
                tb.FontSize = 14;
            }
            else
            {
                img.Width = 12;
                tb.Margin = new Thickness(2, 0, 2, 0);
            }
            // A new panel is returned on each call because a WPF element can have only one parent.
            return sp;

        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
