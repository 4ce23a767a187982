/*
 * Formats a DateTime as a long date followed by the Chinese weekday name, for display only.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace ObveLin
{
    [ValueConversion(typeof(DateTime), typeof(string))]
    public class WeekDateConverter : IValueConverter
    {
        #region 在日期全格式后追加星期名
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed DateTime; a null throws.
            DateTime dt = (DateTime)value;
            string dayOfWeek = null;
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Monday: dayOfWeek="星期一"; break;
                case DayOfWeek.Tuesday: dayOfWeek="星期二"; break;
                case DayOfWeek.Wednesday: dayOfWeek="星期三"; break;
                case DayOfWeek.Thursday: dayOfWeek="星期四"; break;
                case DayOfWeek.Friday: dayOfWeek="星期五"; break;
                case DayOfWeek.Saturday: dayOfWeek="星期六"; break;
                // Only Sunday is left for the default branch.
                default:dayOfWeek = "星期日"; break;
            }
            // "D" is the long date pattern. string.Format without a provider uses the current
            // thread culture, not the culture argument.
            return string.Format("{0:D} {1}", dt, dayOfWeek);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
