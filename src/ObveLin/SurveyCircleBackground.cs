using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ObveLin
{
    // 统计图标背景颜色
    public class SurveyCircleBackground : IMultiValueConverter
    {
        public object Convert(System.Object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            double income;
            // Each value goes through ToString, so a null value throws rather than returning null.
            if (double.TryParse(values[0].ToString(), out income) == false)
            {
                return null;
            }
            double expens;
            if (double.TryParse(values[1].ToString(), out expens) == false)
            {
                return null;
            }
            double sum;
            if (double.TryParse(values[2].ToString(), out sum) == false)
            {
                return null;
            }
            bool pound;
            // The converter parameter must be the text "True" or "False", or bool.Parse throws.
            pound = bool.Parse(parameter.ToString());

            Color color;
            // Checks run in order: an income of exactly 1 takes priority, then a sum of exactly 1,
            // then any non-zero expense. Everything else is white.
            if (income == 1)
            {
                color = pound ? Colors.LightGreen : Colors.LightCoral;
            }
            else if (sum == 1)
            {
                color = pound ? Colors.DarkGreen : Colors.DarkRed;
            }
            else if (expens != 0)
            {
                color = pound ? Colors.Green : Colors.Red;
            }
            else
            {
                color = Colors.White;
            }
            return new SolidColorBrush(color);

        }
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
