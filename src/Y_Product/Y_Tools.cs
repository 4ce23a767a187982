/*
 * Computes the first and last dates of the week that contains a given date.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Y_Product {
    static public class Y_Tools {
        static public void GetWeekDate(DateTime today, DayOfWeek firstDayOfWeek, out DateTime day1, out DateTime day7) {
            if ( firstDayOfWeek == DayOfWeek.Sunday ) {
                if ( today.DayOfWeek == DayOfWeek.Sunday ) {
                    day1 = today;
                } else {
                    day1 = today.AddDays(-(int)today.DayOfWeek);
                }
            } else {
                if ( today.DayOfWeek == DayOfWeek.Sunday ) {
                    day1 = today.AddDays(-6);
                } else {
                    // For a Monday start on a Wednesday, day1 = today - 3 + 1 gives the Monday two
                    // days earlier. day7 is then the following Sunday.
                    day1 = today.AddDays(-(int)today.DayOfWeek + (int)firstDayOfWeek);
                }
            }
            day7 = day1.AddDays(6);
        }
    }
}
