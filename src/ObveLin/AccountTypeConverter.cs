/*
 * Value converters for WPF data bindings. AccountTypeConverter maps a byte id to an entry in the
 * "AccountTypes" list from application resources, and maps an entry back to its position in that
 * list. TurnoverTypeItemConverter combines four bound values into a coloured TextBlock title, or
 * returns null when any value has an unexpected type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Collections;

namespace ObveLin
{
    [ValueConversion(typeof(byte), typeof(string))]
    public class AccountTypeConverter : IValueConverter
    {
        /// <summary>
        /// The field initializer reads the resource when the converter is constructed, so
        /// Application.Current and the "AccountTypes" entry must already exist at that point.
        /// </summary>
        ArrayList m_accountTypes = Application.Current.Resources["AccountTypes"] as ArrayList;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs the bound value to be exactly a byte; a boxed int throws
            // InvalidCastException.
            byte id = (byte)value;
            // The id is used directly as a list index, so id 2 returns the third entry.
            return m_accountTypes[id];
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ArrayList.IndexOf returns an int position, or -1 when the value is not in the list.
            return m_accountTypes.IndexOf(value);
        }
    }

    //直接创建新实体时，TypeItem绑定值不是ID，也无法做到桌面的实时更新，所以在已经保存后，采用这种方法
    public class TurnoverTypeItemConverter : IMultiValueConverter
    {
        public bool Big_SmallSize{ get; set; }// 控制字体粗细

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Requires at least four values, in the order id, direction, grade, kind. Any type
            // mismatch makes the method return null.
            if (values[0] is int
                && values[1] is bool
                && values[2] is byte
                && values[3] is string)
            {
                int id = (int)values[0];
                bool direction = (bool)values[1];
                byte grade = (byte)values[2];
                string kind = (string)values[3];

                // Example: ID 12, grade 3 and kind "Food" give "[3]12.Food".
                string title = string.Format("[{1}]{0}.{2}", id, grade, kind);
                System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                tb.Text = title;
                // Income (direction true) gives green text and spending gives red text.
                tb.Foreground = new System.Windows.Media.SolidColorBrush(direction ? System.Windows.Media.Colors.Green : System.Windows.Media.Colors.Red);
                tb.Margin = new Thickness(1.0);
                // When Big_SmallSize is false the weight is Medium; when it is true the weight is
                // Normal.
                if (Big_SmallSize == false)
                {
                    tb.FontWeight = System.Windows.FontWeights.Medium;
                }
                else
                {
                    tb.FontWeight = System.Windows.FontWeights.Normal;
                }
                // A new TextBlock is built on each call because a WPF element can have only one
                // parent.
                return tb;
            }
            return null;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
