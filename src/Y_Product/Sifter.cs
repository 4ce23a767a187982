/*
 * Holds the filter criteria edited by DlgSift: a date range, a money range, an account, a
 * type-selection mode with output/input flags, a grade or a list of turnover type IDs, plus remark
 * and sort order. Every notifying setter also clears IsAll, so IsAll stays true after Reset only
 * until a criterion is assigned. Reset restores the defaults, and CheckTypeDirectory adds or
 * removes IDs across a whole directory subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Y_Product
{
    public class Sifter : INotifyPropertyChanged
    {
        /// <summary>
        /// The codes of TypeSelection.
        /// </summary>
        public enum TypeSelect : byte
        {
            /// <summary>
            /// These codes are compared against TypeSelection in DlgSift.cmdOK_CanExecute and
            /// parsed from its radio button Tags.
            /// </summary>
            NoType = 0,
            Grade = 1,
            SomeType = 2
        }

        public Sifter(DateTime? dateFrom)
        {
            // A null argument falls back to a fixed start date. The value is kept in readonly
            // m_dateFrom so every Reset(true) returns to it.
            m_dateFrom = dateFrom == null ? new DateTime(2015, 1, 1) : dateFrom.Value;
            Reset(resetDate: true);
        }

        ///////////////////////////////////// Property //////////////////////////////////////

        public DateTime DateFrom
        {
            get { return dateFrom; }
            set { dateFrom = value; OnPropertyChanged("DateFrom"); }
        }

        public DateTime DateTo
        {
            get { return dateTo; }
            set { dateTo = value; OnPropertyChanged("DateTo"); }
        }

        public decimal MoneyLow
        {
            get { return moneyLow; }
            set { moneyLow = value; OnPropertyChanged("MoneyLow"); }
        }

        public decimal MoneyHigh
        {
            get { return moneyHigh; }
            set { moneyHigh = value; OnPropertyChanged("MoneyHigh"); }
        }

        public Account Account
        {
            get { return account; }
            set { account = value; OnPropertyChanged("Account"); }
        }

        public byte TypeSelection
        {
            get { return typeSelection; }
            set { typeSelection = value; OnPropertyChanged("TypeSelection"); }
        }

        public bool IsOutput
        {
            get { return isOutput; }
            set { isOutput = value; OnPropertyChanged("IsOutput"); }
        }

        public bool IsInput
        {
            get { return isInput; }
            set { isInput = value; OnPropertyChanged("IsInput"); }
        }

        public Grade Grade
        {
            get { return grade; }
            set { grade = value; OnPropertyChanged("Grade"); }
        }

        /// <summary>
        /// There is no setter, so the same list instance lives for the object's lifetime. Adding or
        /// removing IDs raises no PropertyChanged and leaves IsAll unchanged.
        /// </summary>
        public List<int> TurnoverTypeIDs
        {
            get { return turnoverTypeIDs; }
        }

        public string Remark
        {
            get { return remark; }
            set { remark = value; OnPropertyChanged("Remark"); }
        }

        public bool DescendSort
        {
            get { return descendSort; }
            set { descendSort = value; OnPropertyChanged("DescendSort"); }
        }

        /// <summary>
        /// A plain auto-property, so assigning it neither notifies nor clears itself.
        /// </summary>
        public bool IsAll { get; set; }

        public bool IsMoney
        {
            // True when either bound differs from the defaults, e.g. 0..500 gives true while
            // 0..9999 gives false.
            get { return !(MoneyLow == 0 && MoneyHigh == c_defaultHighMoney); }
        }

        // 选择从日期 //-------------------------------------------------------------------------
        public void Reset(bool resetDate)
        {
            // With false, the current date range is kept and only the other criteria are reset.
            if (resetDate == true)
            {
                DateFrom = m_dateFrom;
                DateTo = DateTime.Today;
            }

            MoneyLow = 0;
            MoneyHigh = c_defaultHighMoney;

            Account = null;
            TypeSelection = (byte)TypeSelect.NoType;

            IsOutput = true;
            IsInput = true;

            Grade = null;

            this.Remark = string.Empty;

            // This must come after the setters above, since each of them sets IsAll to false
            // through OnPropertyChanged.
            this.IsAll = true;

            TurnoverTypeIDs.Clear();
        }

        //-----------------------------------------------------------------------------------------
        public void CheckTypeDirectory(bool vChecked, TypeDirectory vDir)
        {
            // Only this directory's direct turnover types are handled here; the recursion below
            // covers subdirectories. Contains checks keep IDs unique.
            foreach (var item in vDir.TurnoverTypes)
            {
                if (vChecked)
                {
                    if (!TurnoverTypeIDs.Contains(item.ID)) TurnoverTypeIDs.Add(item.ID);
                }
                else if (TurnoverTypeIDs.Contains(item.ID)) TurnoverTypeIDs.Remove(item.ID);
            }

            foreach (var item in vDir.Children)
            {
                CheckTypeDirectory(vChecked, item);
            }
        }

        #region Members
        private readonly DateTime m_dateFrom;
        /// <summary>
        /// The default upper money bound; IsMoney compares MoneyHigh against it.
        /// </summary>
        private static readonly decimal c_defaultHighMoney = 9999;

        // INotifyPropertyChanged ////////////////////////////////////////////////////
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string vPropertyName)
        {
            // Clearing IsAll here makes any change to a notifying property mark the filter as no
            // longer "all".
            IsAll = false;

            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(vPropertyName);
                PropertyChanged(this, e);
            }
        }
        #endregion

        private DateTime dateFrom;
        private DateTime dateTo;

        private decimal moneyLow;
        private decimal moneyHigh;

        private Account account;
        private byte typeSelection;

        private bool isOutput;
        private bool isInput;

        private Grade grade;
        private List<int> turnoverTypeIDs = new List<int>();

        private string remark;
        private bool descendSort;
    }
}
