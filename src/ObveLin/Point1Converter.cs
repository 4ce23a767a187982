/*
 * Converters that map a fraction from 0 to 1 to a point on a circle of radius 80, centred at (80,
 * 80). Point1Converter goes clockwise from the top and Point3Converter goes counterclockwise.
 * Coordinates are rounded to two decimals.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace ObveLin
{
    #region 直观图形绘图的值位置转换器
    [ValueConversion(typeof(double), typeof(Point))]
    public class Point1Converter : IValueConverter
    {
        /// <summary>
        /// With this radius, every point lies inside a 160 by 160 box.
        /// </summary>
        private const float c_radius = 80;
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed double; an int or a null throws.
            double percent = (double)value;
            // The fraction is a share of a full turn, so 1.0 gives 2π and comes back to the top.
            double angle = percent * (Math.PI * 2);
            // The sine term gives X and the cosine term gives Y, so 0 maps to (80, 0), the top of
            // the circle. Example: 0.25 gives angle pi/2, so X = 80 + 80 = 160 and Y = 80 - 0 =
            // 80, the right edge.
            double x = Math.Round(c_radius + c_radius * Math.Sin(angle), 2);
            double y = Math.Round(c_radius - c_radius * Math.Cos(angle), 2);

            return new Point(x, y);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 直观图形绘图的值位置转换器
    [ValueConversion(typeof(double), typeof(Point))]
    public class Point3Converter : IValueConverter
    {
        private const float c_radius = 80;
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double percent = (double)value;
            double angle = percent * (Math.PI * 2);
            // Here X is mirrored. Example: 0.25 gives X = 80 - 80 = 0 and Y = 80, the left edge.
            double x = Math.Round(c_radius - c_radius * Math.Sin(angle), 2);
            double y = Math.Round(c_radius - c_radius * Math.Cos(angle), 2);

            return new Point(x, y);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
