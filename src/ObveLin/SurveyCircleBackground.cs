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
            double part1;
            // Each value goes through ToString, so a null value throws rather than returning null.
            if (double.TryParse(values[0].ToString(), out part1) == false)
            {
                return null;
            }
            double part2;
            if (double.TryParse(values[1].ToString(), out part2) == false)
            {
                return null;
            }
            double part3;
            if (double.TryParse(values[2].ToString(), out part3) == false)
            {
                return null;
            }
            // The converter parameter must be the text "True" (income) or "False" (spending), or
            // bool.Parse throws.
            bool isInput = bool.Parse(parameter.ToString());

            Color color;
            // Checks run in order: a first share of exactly 1 takes priority, then a third share of
            // exactly 1, then any non-zero second share. Everything else is white.
            if (part1 == 1)
            {
                color = isInput ? Colors.LightGreen : Colors.LightCoral;
            }
            else if (part3 == 1)
            {
                color = isInput ? Colors.DarkGreen : Colors.DarkRed;
            }
            else if (part2 != 0)
            {
                color = isInput ? Colors.Green : Colors.Red;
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
