/*
 * Computes turnover statistics for one direction over a date range: how many turnovers match,
 * their total, the per-day average, the shares of grades 1, 2 and 3 in that total, and a band
 * label derived from the grade 1 share. The constructor builds a query on the shared context taken
 * from the DataManager singleton. DateFrom and DateTo are set from outside, and Refresh runs
 * CalculateSurvey, which loads the rows once and assigns every result through the notifying
 * properties. Setting the dates alone changes nothing until Refresh is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace Y_Product
{
    /// <summary>
    /// 数据统计工作台。
    /// </summary>
    public class Survey : INotifyPropertyChanged
    {
        private Y_Entities m_objectContext;
        private readonly IQueryable<Turnover> m_query;
        /// <summary>
        /// Selects which Grade.direction value the query keeps; fixed at construction.
        /// </summary>
        private bool m_direction;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, e);
        }

        // data fields
        private bool _isCalculating;
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private int m_amount;
        private decimal m_sum;

        private int _days;
        private decimal _average;

        private double m_part1;
        private double m_part2;
        private double m_part3;

        public Survey(bool direction)
        {
            m_objectContext = DataManager.GetSingleton().ObjectContext;
            this.m_direction = direction;
            // The filter reads this.DateFrom and this.DateTo through the captured instance, so the
            // bounds used are those current when the query runs in CalculateSurvey, not those at
            // construction. Turnovers whose grade is 0 are left out of every figure.
            m_query = from to in m_objectContext.Turnovers
                      where to.TurnoverType.Grade.direction == m_direction
                      && to.TurnoverType.Grade.grade != 0
                      && this.DateFrom <= to.date
                      && to.date <= this.DateTo
                      select to;
        }

        private void SetData()
        {
            this.Days = _days;

            this.Amount = m_amount;
            this.Sum = m_sum;

            this.Average = _average;

            this.Part1 = m_part1;
            this.Part2 = m_part2;
            this.Part3 = m_part3;
        }

        /// <summary>
        /// 优化代码，实现单次遍历查询数据
        /// </summary>
        private void CalculateSurvey()
        {
            // One database round trip; all totals below come from this single pass over the list.
            List<Turnover> turnOvers = m_query.ToList();
            decimal sum1, sum2, sum3;
            sum1 = sum2 = sum3 = 0;
            this.m_sum = 0;
            // m_amount is the loop index, so after the loop it equals the row count; rows whose
            // grade is not 1, 2 or 3 add to the total but to no part.
            for (m_amount = 0; m_amount != turnOvers.Count(); m_amount++)
            {
                m_sum += turnOvers[m_amount].sumOfMoney;
                switch (turnOvers[m_amount].TurnoverType.Grade.grade)
                {
                    case 1:
                        sum1 += turnOvers[m_amount].sumOfMoney;
                        break;
                    
                    case 2:
                        sum2 += turnOvers[m_amount].sumOfMoney;
                        break;

                    case 3:
                        sum3 += turnOvers[m_amount].sumOfMoney;
                        break;
                }
            }
            this.Amount = m_amount;
            this.Sum = m_sum;
            
            // Inclusive day count: from the 1st to the 31st of a month gives 31, and equal dates
            // give 1.
            this.Days = DateTo.AddDays(1).Subtract(DateFrom).Days;
            this.Average = this.Days == 0 ? 0 : m_sum / Days;

            Debug.Assert(DateFrom != DateTime.MinValue && DateTo != DateTime.MinValue);
            // With no money in range the parts would divide by zero, so all three are cleared
            // instead; otherwise each is its grade's share, e.g. grade sums 30, 50 and 20 of a
            // total of 100 give 0.3, 0.5 and 0.2.
            if (Sum == 0)
            {
                this.Part1 = this.Part2 = this.Part3 = 0;
                return;
            }
            this.Part1 = (double)(sum1 / Sum);
            this.Part2 = (double)(sum2 / Sum);
            this.Part3 = (double)(sum3 / Sum);
        }
        
        public void Refresh(bool saveDB)
        {
            // MinValue marks a bound that has not been set yet, so nothing is queried until both
            // dates are assigned.
            if (this.DateFrom == DateTime.MinValue || this.DateTo == DateTime.MinValue)
                return;
            // Saving first writes pending edits of the shared context to the database, which is
            // what the query reads.
            if (saveDB)
                DataManager.GetSingleton().SaveChanges();
            this.CalculateSurvey();
        }
        
        #region properties

        public bool IsCalculating
        {
            get { return this._isCalculating; }
            set
            {
                _isCalculating = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("IsCalculating"));
            }
        }

        /// <summary>
        /// Unlike the other properties, the date setters raise no notification and trigger no
        /// recalculation.
        /// </summary>
        public DateTime DateFrom
        {
            get { return this._dateFrom; }
            set 
            {
                this._dateFrom = value;
            }
        }

        public DateTime DateTo
        {
            get { return this._dateTo; }
            set
            {
                this._dateTo = value;
            }
        }

        public int Amount
        {    
            get 
            {
                return this.m_amount;
            }
            set
            {
                this.m_amount = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Amount"));
            }
        }

        public decimal Sum
        { 
            get
            {
                return this.m_sum;
            }
            set
            {
                m_sum = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Sum"));
            }
        }

        public int Days
        {
            get { return this._days; }
            set
            {
                this._days = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Days"));
            }
        }

        public decimal Average
        {
            get { return this._average; }
            set
            {
                this._average = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Average"));
            }
        }
        
        public double Part1
        {
            get
            {
                return this.m_part1;
            }
            set
            {
                this.m_part1 = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Part1"));
                // EngelLevel is computed from m_part1, so it is announced as changed together with
                // Part1.
                this.OnPropertyChanged(new PropertyChangedEventArgs("EngelLevel"));
            }
        }

        public double Part2
        {
            get
            {
                return this.m_part2;
            }
            set
            {
                this.m_part2 = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Part2"));
            } 
        }

        public double Part3
        {
            get
            {
                return this.m_part3;
            }
            set
            {
                this.m_part3 = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Part3"));
            }
        }

        /// <summary>
        /// Maps the grade 1 share to one of six labels by bands of tenths; e.g. 0.45 falls in the
        /// (0.4, 0.5] band. A share of 0 or below, or of exactly 1 or above, falls through to the
        /// last label.
        /// </summary>
        public string EngelLevel
        {
            get
            {
                if (0.6 < m_part1 && m_part1 < 1) //贫穷
                    return "贫穷";
                if (0.5 < m_part1 && m_part1 <= 0.6)//温饱
                    return "温饱";

                if (0.4 < m_part1 && m_part1 <= 0.5)//小康
                    return "小康";

                if (0.3 < m_part1 && m_part1 <= 0.4)//相对富裕
                    return "相对富裕";

                if (0.2 < m_part1 && m_part1 <= 0.3)//富足
                    return "富足";

                if (0 < m_part1 && m_part1 <= 0.2)//极其富裕
                    return "极其富裕";
                return "(少量记录不足统计)";
            }
        }
        #endregion
    }
}
