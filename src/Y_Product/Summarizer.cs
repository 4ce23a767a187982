/*
 * Holds summary figures for display: count, sum, span and average, plus lists of turnovers at the
 * maximum and minimum. Callers fill those lists directly through the getters. MaxIndex and
 * MinIndex step through the lists and wrap to 0, raising change notices for the MaxTurnover and
 * MinTurnover strings. Reading those strings also sets the button-enabled flags, so the buttons
 * follow the list contents whenever bound text refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Y_Product;
using System.Windows.Controls;
using System.ComponentModel;


namespace Y_Product
{
    public class Summarizer : INotifyPropertyChanged
    {
        /// <summary>
        /// Exposed through getters only; changing the contents raises no notification.
        /// </summary>
        List<Turnover> minTurnovers = new List<Turnover>();
        List<Turnover> maxTurnovers = new List<Turnover>();
        public List<Turnover> MinTurnovers { get { return minTurnovers; } }
        public List<Turnover> MaxTurnovers { get { return maxTurnovers; } }

        //////////////////////////// Property ////////////////////////////
        public int Num
        {
            get { return num; }
            set { num = value; OnPropertyChanged(new PropertyChangedEventArgs("Num")); }
        }

        public decimal Sum
        {
            get { return sum; }
            set { sum = value; OnPropertyChanged(new PropertyChangedEventArgs("Sum")); }
        }

        public int Span
        {
            get { return span; }
            set { span = value; OnPropertyChanged(new PropertyChangedEventArgs("Span")); }
        }

        public decimal Average
        {
            get { return average; }
            set { average = value; OnPropertyChanged(new PropertyChangedEventArgs("Average")); }
        }

        public int MaxIndex
        {
            get { return maxIndex; }
            set
            {
                maxIndex = value;
                // Wraps exactly at Count, e.g. with 3 entries, stepping from 2 to 3 gives 0; other
                // values are stored as given.
                if (maxIndex == MaxTurnovers.Count()) maxIndex = 0;
                // Raises "MaxTurnover" instead of "MaxIndex", so the bound counter text is what
                // refreshes.
                OnPropertyChanged(new PropertyChangedEventArgs("MaxTurnover"));
            }
        }
        public int MinIndex
        {
            get { return minIndex; }
            set
            {
                minIndex = value;
                if (minIndex == MinTurnovers.Count()) minIndex = 0;
                OnPropertyChanged(new PropertyChangedEventArgs("MinTurnover"));
            }
        }

        public string MaxTurnover
        {
            get
            {
                if (MaxTurnovers.Count() == 0)
                {
                    // The getter itself updates the enable flag, raising IsMaxButtonEnabled's
                    // change notice as a side effect of being read.
                    IsMaxButtonEnabled = false;
                    return string.Empty;
                }

                IsMaxButtonEnabled = true;
                // Shows the 1-based position, the count and a currency-formatted amount taken from
                // element 0. E.g. MaxIndex 1 with 3 entries starts "2/3".
                return string.Format("{0}/{1}        {2:C}", MaxIndex + 1, MaxTurnovers.Count(), MaxTurnovers[0].sumOfMoney);
            }
        }

        public string MinTurnover
        {
            get
            {
                if (MinTurnovers.Count() == 0)
                {
                    IsMinButtonEnabled = false;
                    return string.Empty;
                }

                IsMinButtonEnabled = true;
                // Same layout as MaxTurnover; the amount is likewise read from element 0.
                return string.Format("{0}/{1}        {2:C}", MinIndex + 1, MinTurnovers.Count(), MinTurnovers[0].sumOfMoney);
            }
        }


        public bool IsMaxButtonEnabled
        {
            get { return isMaxButtonEnabled; }
            private set { isMaxButtonEnabled = value; OnPropertyChanged(new PropertyChangedEventArgs("IsMaxButtonEnabled")); }
        }

        public bool IsMinButtonEnabled
        {
            get { return isMinButtonEnabled; }
            private set { isMinButtonEnabled = value; OnPropertyChanged(new PropertyChangedEventArgs("IsMinButtonEnabled")); }
        }

        //////////////////////////// Dependence - INotifyPropertyChanged /////////////////////////
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        //////////////////////////////// Method ///////////////////////////////
        public void Reset()
        {
            // Each setter raises its own change notice. Clearing the lists raises none for the
            // turnover strings, so the enable flags are set false directly below.
            Num = 0;
            Span = 0;
            Average = 0;
            Sum = 0;

            MaxTurnovers.Clear();
            MinTurnovers.Clear();

            IsMaxButtonEnabled = false;
            IsMinButtonEnabled = false;
        }

        //////////////////////////////// Members /////////////////////////////
        private int num;
        private decimal sum;
        private int span;
        private decimal average;
        private int maxIndex;
        private int minIndex;

        private bool isMaxButtonEnabled;
        private bool isMinButtonEnabled;
    }
}
