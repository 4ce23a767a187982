/*
 * WPF binding converters that turn entity values into what the view shows: a negated flag, a
 * zero-based index from a one-based byte code, status and sign labels, and a match against a
 * configured code. Only the first two convert back; the rest throw from ConvertBack, so they suit
 * one-way bindings only.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Y_Product {
    [ValueConversion(typeof(bool), typeof(bool))]
    public class NotBooleanConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return !(bool)value;
        }

        /// <summary>
        /// Negation is its own inverse, so the same expression serves both directions of a two-way
        /// binding.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return !(bool)value;
        }
    }

    [ValueConversion(typeof(byte), typeof(int))]
    public class SelectedIndexConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A stored 1 gives index 0, and a stored 0 gives -1.
            return (byte)value - 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Reverses the shift, so index 2 writes back the byte 3.
            return ( (byte)( (int)value + 1 ) );
        }
    }

    [ValueConversion(typeof(bool), typeof(string))]
    public class EffectiveConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if ( (bool)value ) {
                return "(有效)";
            } else {
                return "(无效)";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(byte), typeof(bool?))]
    public class TypeSelectionConverter : IValueConverter {
        /// <summary>
        /// The code to compare against is set on each instance, so each code a view checks needs
        /// its own converter instance.
        /// </summary>
        public byte TypeSelection {
            get;
            set;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            byte t = (byte)value;
            // With TypeSelection 2, a bound 2 gives true and any other code gives false.
            return t == TypeSelection;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(bool), typeof(string))]
    public class GradeDirectionConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            bool direction = (bool)value;
            // false maps to "(-)" and true to "(+)". The same flag makes the template selectors
            // choose their input template.
            if ( !direction ) {
                return "(-)";
            } else {
                return "(+)";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
