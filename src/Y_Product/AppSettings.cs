/*
 * Keeps the program's user settings in one shared instance, loading them from single-row fields of
 * the ledger database and writing them back. Initialize reads each value by a fixed ID from the
 * table for its value type. Finalized copies the values back into the same tracked rows, which
 * reach the file only when the context is saved. Paired setters keep the reminder and alert
 * settings consistent, and several setters raise PropertyChanged for bound views. The week's
 * spending is summed from turnovers, and assigning WeekConsumption checks it against the two
 * limits and can show a message box.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.ComponentModel;

namespace Y_Product
{
    public class AppSettings : INotifyPropertyChanged
    {
        private static readonly AppSettings m_singleton = new AppSettings();

        /// <summary>
        /// Taken from DataManager when the singleton is built and never refreshed, so Connect must
        /// have created the context by then; a context made by a later Connect is not seen here.
        /// </summary>
        private Y_Entities m_objectContext;

        private bool m_isInitialized = false;

        private AppSettings()
        {
            m_objectContext = DataManager.GetSingleton().ObjectContext;
        }

        public static AppSettings GetSingleton()
        {
            return m_singleton;
        }

        public DateTime? DefaultStartDate { get; set; }

        private string _backupPath;
        public string BackupPath
        {
            get
            {
                return _backupPath;
            }
            set
            {
                _backupPath = value;
                OnPropertyChanged("BackupPath");
            }
        }

        /// <summary>
        /// True starts the week on Sunday and false on Monday when the week's spending is summed.
        /// </summary>
        private bool _firstDayOfWeek;
        public bool FirstDayOfWeek
        {
            get
            {
                return _firstDayOfWeek;
            }
            set
            {
                _firstDayOfWeek = value;
                // Recomputes the week's total at once for the new week start; this property raises
                // no PropertyChanged.
                this.InitWeekConsumption();
            }
        }

        private bool _isConsumptionRemind;
        public bool IsConsumptionRemind
        {
            get
            {
                return _isConsumptionRemind;
            }
            set
            {
                _isConsumptionRemind = value;
                OnPropertyChanged("IsConsumptionRemind");
                // Switching reminders on also switches alerts on. The alert setter leaves
                // reminders alone when it is given true, so the calls stop here.
                if (value == true)
                    IsConsumptionAlert = true;
            }
        }

        private bool _isConsumptionAlert;
        public bool IsConsumptionAlert
        {
            get
            {
                return _isConsumptionAlert;
            }
            set
            {
                _isConsumptionAlert = value;
                OnPropertyChanged("IsConsumptionAlert");
                // Switching alerts off forces reminders off, so the two setters together keep the
                // rule that reminders on implies alerts on.
                if (value == false)
                    IsConsumptionRemind = false;
            }
        }

        private bool _isLoadOnLogon;
        public bool IsLoadOnLogon
        {
            get
            {
                return _isLoadOnLogon;
            }
            set
            {
                _isLoadOnLogon = value;
                OnPropertyChanged("IsLoadOnLogon");
            }
        }

        private decimal? _consumptionRemindLine;
        public decimal? ConsumptionRemindLine
        {
            get
            {
                return _consumptionRemindLine;
            }
            set
            {
                _consumptionRemindLine = value;
                OnPropertyChanged("ConsumptionRemindLine");
                // Keeps the remind line no higher than the alert line. For example, a remind line
                // of 800 with an alert line of 500 raises the alert line to 800, whose setter then
                // finds 800 < 800 false and stops. A null on either side makes the comparison
                // false, so nothing is adjusted.
                if (value > ConsumptionAlertLine)
                {
                    ConsumptionAlertLine = value;
                }
            }
        }

        private decimal? _consumptionAlertLine;
        public decimal? ConsumptionAlertLine
        {
            get
            {
                return _consumptionAlertLine;
            }
            set
            {
                _consumptionAlertLine = value;
                OnPropertyChanged("ConsumptionAlertLine");
                // Mirrors the remind rule: an alert line set below the remind line pulls the
                // remind line down to it.
                if (value < ConsumptionRemindLine)
                {
                    ConsumptionRemindLine = value;
                }
            }
        }

        private decimal m_weekConsumption = 0;
        public decimal WeekConsumption
        {
            get { return m_weekConsumption; }
            set
            {
                m_weekConsumption = value;
                // Only this setter triggers the limit check. InitWeekConsumption writes the field
                // directly, so loading or changing the week start never shows a message.
                this.CheckConsumptionLine();
            }
        }

        public int? DBVersion { get; set; }

        public void Initialize()
        {
            // The flag is set before loading starts, so a later call also returns here after a
            // load that threw partway.
            if (m_isInitialized)
                return;

            m_isInitialized = true;
            // Single throws unless exactly one row has the ID, and CreateLedger adds such a row
            // for a new ledger. The DBSetting ID is reused across the integer, date, string and
            // Boolean tables.
            DBVersion = (from fd in m_objectContext.IntegerFields where
                         fd.ID == (byte)GeneralSetting.DBSetting
                         select fd.field).Single();
            DefaultStartDate = (from fd in m_objectContext.DateTimeFields
                               where fd.ID == (byte)GeneralSetting.DBSetting
                                select fd.field).Single();
            BackupPath = (from fd in m_objectContext.StringFields
                         where fd.ID == (byte)GeneralSetting.DBSetting
                         select fd.field).Single();
            // Null Boolean fields count as false. This assignment already sums the week once,
            // before the limits are loaded.
            this.FirstDayOfWeek = (from fd in m_objectContext.BooleanFields
                          where fd.ID == (byte)GeneralSetting.DBSetting
                          select fd.field).Single() ?? false;
            // Remind is loaded before alert, so a stored pair of remind true and alert false ends
            // with both false: remind true forces alert true, then alert false forces remind
            // false.
            this.IsConsumptionRemind = (from fd in m_objectContext.BooleanFields
                               where fd.ID == (byte)ConsumptionLineSetting.IsRemind
                               select fd.field).Single() ?? false;
            this.IsConsumptionAlert = (from fd in m_objectContext.BooleanFields
                              where fd.ID == (byte)ConsumptionLineSetting.IsAlert
                              select fd.field).Single() ?? false;
            this.IsLoadOnLogon = (from fd in m_objectContext.BooleanFields
                         where fd.ID == (byte)GeneralSetting.IsLoadOnLogon
                         select fd.field).Single() ?? false;
            // The remind line is loaded while the alert line is still null, so it keeps its stored
            // value. The alert setter may then lower it; for example, stored values of 500 and 300
            // end as 300 and 300.
            this.ConsumptionRemindLine = (from fd in m_objectContext.MoneyFields
                                 where fd.ID == (byte)ConsumptionLineSetting.Remind
                                 select fd.field).Single();
            this.ConsumptionAlertLine = (from fd in m_objectContext.MoneyFields
                                where fd.ID == (byte)ConsumptionLineSetting.Alert
                                select fd.field).Single();
            this.InitWeekConsumption();
        }

        /// <summary>
        /// Writes each property into the row Initialize read it from; nothing reaches the file
        /// until the context saves. WeekConsumption is not stored.
        /// </summary>
        public void Finalized()
        {
            (from fd in m_objectContext.IntegerFields
             where fd.ID == (byte)GeneralSetting.DBSetting
             select fd).Single().field
                  = DBVersion;

            (from fd in m_objectContext.DateTimeFields
             where fd.ID == (byte)GeneralSetting.DBSetting
             select fd).Single().field
                  = DefaultStartDate;

            (from fd in m_objectContext.StringFields
             where fd.ID == (byte)GeneralSetting.DBSetting
             select fd).Single().field
                  = BackupPath;

            (from fd in m_objectContext.BooleanFields
             where fd.ID == (byte)GeneralSetting.DBSetting
             select fd).Single().field
                  = FirstDayOfWeek;

            (from fd in m_objectContext.BooleanFields
             where fd.ID == (byte)ConsumptionLineSetting.IsRemind
             select fd).Single().field
                  = IsConsumptionRemind;

            (from fd in m_objectContext.BooleanFields
             where fd.ID == (byte)ConsumptionLineSetting.IsAlert
             select fd).Single().field
                  = IsConsumptionAlert;

            (from fd in m_objectContext.BooleanFields
             where fd.ID == (byte)GeneralSetting.IsLoadOnLogon
             select fd).Single().field
                  = IsLoadOnLogon;

            (from fd in m_objectContext.MoneyFields
             where fd.ID == (byte)ConsumptionLineSetting.Remind
             select fd).Single().field
                  = ConsumptionRemindLine;

            (from fd in m_objectContext.MoneyFields
             where fd.ID == (byte)ConsumptionLineSetting.Alert
             select fd).Single().field
                  = ConsumptionAlertLine;
        }

        private void InitWeekConsumption()
        {
            DateTime weekMonday;
            DateTime weekSunday;
            DateTime today = DateTime.Today;

            // The two bounds come from today and the chosen first weekday, and the query below
            // includes both of them.
            Y_Tools.GetWeekDate(today, FirstDayOfWeek ? DayOfWeek.Sunday : DayOfWeek.Monday,
                out  weekMonday, out weekSunday);

            // An empty week makes the store sum null, which surfaces as InvalidOperationException;
            // the total is then 0.
            try
            {
                // Only turnovers whose grade is the consumption category and whose direction is
                // false (the spending side) are summed.
                m_weekConsumption = (from to in m_objectContext.Turnovers
                                     where to.TurnoverType.Grade.grade == (byte)GradeCategory.Consumption &&
                                           to.TurnoverType.Grade.direction == false &&
                                           weekMonday <= to.date && to.date <= weekSunday
                                     select to.sumOfMoney).Sum();
            }
            catch (InvalidOperationException)
            {
                m_weekConsumption = 0;
            }
        }

        /// <summary>
        /// The alert line is tested first, and spending strictly above it takes only that branch,
        /// so no reminder shows even when alerts are off. Otherwise spending at or above the remind
        /// line gives the reminder. With a remind line of 300 and an alert line of 500, 600 warns,
        /// 500 and 300 remind, and 299 shows nothing. A null line skips its branch.
        /// </summary>
        private void CheckConsumptionLine()
        {
            if (WeekConsumption > ConsumptionAlertLine && ConsumptionAlertLine != null)
            {
                if (IsConsumptionAlert)
                {
                    string msg = string.Format("本周的消费支出（{0:C}）已经超出二级警戒线（{1:C}）！",
                        WeekConsumption, ConsumptionAlertLine);
                    MessageBox.Show(msg, "消费警告", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else if (ConsumptionRemindLine <= WeekConsumption && ConsumptionRemindLine != null)
            {
                if (IsConsumptionRemind)
                {
                    string msg = string.Format("本周的消费支出（{0:C}）已经达到一级提醒值（{1:C}）！",
                        WeekConsumption, ConsumptionRemindLine);
                    MessageBox.Show(msg, "消费提醒", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Raised by the setters of BackupPath, the two switches, IsLoadOnLogon and the two lines.
        /// In the paired setters the event fires before the partner property is adjusted, and the
        /// partner then raises its own event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        // 调用该方法以发生属性值已变更的通知
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
