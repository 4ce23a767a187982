using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Y_Product;

namespace ObveLin
{
    /// <summary>
    /// Shown after login: the entries of a day or of a sift, the surveys, the accounts and the
    /// settings. Closing it saves the ledger and ends the application.
    /// </summary>
    public partial class MainWindow : Window
    {
        private DataManager m_database;
        private AppSettings m_settings;
        private DateTime m_day;
        private Sifter m_sifter;
        private Summarizer m_summarizer = new Summarizer();
        private Survey m_outputSurvey;
        private Survey m_inputSurvey;
        private DateFromTo m_dateFromTo;
        private Account m_newAccount;

        /// <summary>
        /// Set when the ledger is saved already, so closing does not save it again.
        /// </summary>
        private bool m_isSaved;

        public MainWindow()
        {
            InitializeComponent();

            m_database = DataManager.GetSingleton();
        }

        #region 事件处理函数

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            m_settings = AppSettings.GetSingleton();
            m_settings.Initialize();
            // An older ledger gets the current tables and fixed data once.
            if ((m_settings.DBVersion ?? 0) < DataManager.CurrentDBVersion && m_database.UpdateDBMetadata())
            {
                m_database.UpdateDBFixeddata();
                m_settings.DBVersion = DataManager.CurrentDBVersion;
            }

            m_sifter = new Sifter(m_settings.DefaultStartDate);
            pnlSummary.DataContext = m_summarizer;
            ShowDay(DateTime.Today);

            m_outputSurvey = new Survey(false);
            m_inputSurvey = new Survey(true);
            m_dateFromTo = new DateFromTo(m_outputSurvey, m_inputSurvey, m_settings.DefaultStartDate);
            pnlSurveyDates.DataContext = m_dateFromTo;
            pnlOutputSurvey.DataContext = m_outputSurvey;
            pnlInputSurvey.DataContext = m_inputSurvey;
            RefreshSurveys();

            lstAccounts.ItemsSource = m_database.AllAccounts;
            NewAccountForm();
            pnlSettings.DataContext = m_settings;
            ShowStatus();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!m_isSaved)
            {
                m_database.SaveAndBackup();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void NewOutputTurnover_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            NewTurnover(false);
        }

        private void NewInputTurnover_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            NewTurnover(true);
        }

        private void SiftTurnovers_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DlgSift dlg = new DlgSift();
            dlg.Owner = this;
            dlg.Sifter = m_sifter;
            if (dlg.ShowDialog() == true)
            {
                IQueryable<Turnover> turnovers = m_database.Sift(m_sifter);
                lstTurnovers.ItemsSource = turnovers.ToList();
                m_database.Statistics(turnovers, m_sifter, m_summarizer);
                txbDay.Visibility = Visibility.Collapsed;
                pnlSummary.Visibility = Visibility.Visible;
            }
        }

        private void TodayTurnover_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShowDay(DateTime.Today);
        }

        private void YesterdayTurnover_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShowDay(DateTime.Today.AddDays(-1));
        }

        private void PreviousDay_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShowDay(m_day.AddDays(-1));
        }

        private void NextDay_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShowDay(m_day.AddDays(1));
        }

        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            // The index wraps to 0 after the last of the largest entries.
            m_summarizer.MaxIndex++;
            SelectTurnover(m_summarizer.MaxTurnovers[m_summarizer.MaxIndex]);
        }

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            m_summarizer.MinIndex++;
            SelectTurnover(m_summarizer.MinTurnovers[m_summarizer.MinIndex]);
        }

        private void btnSurvey_Click(object sender, RoutedEventArgs e)
        {
            // SurveyRule refuses a start date after the end date.
            if (bgSurvey.CommitEdit())
            {
                RefreshSurveys();
            }
        }

        private void btnNewAccount_Click(object sender, RoutedEventArgs e)
        {
            if (!txtAccountName.GetBindingExpression(TextBox.TextProperty).ValidateWithoutUpdate())
            {
                return;
            }

            // Adding to the cached list, the one the new-entry dialog offers, adds the account to
            // the context as well.
            m_database.AllAccounts.Add(m_newAccount);
            m_database.SaveChanges();
            NewAccountForm();
        }

        private void mnBackup_Click(object sender, RoutedEventArgs e)
        {
            var sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Title = "备份流水账";
            sfd.Filter = string.Format("流水账(*{0})|*{0}", App.POSTFIX);
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_database.SaveAndBackup(sfd.FileName);
            }
        }

        private void mnChangePassword_Click(object sender, RoutedEventArgs e)
        {
            DlgChangePassword dlg = new DlgChangePassword();
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                // The dialog saved the ledger before compacting it under the new password.
                m_isSaved = true;
                Close();
            }
        }

        private void mnEULA_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(App.EULA, "许可协议", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void mnExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Saves a new entry and moves its account's balance; a spending entry of this week in the
        /// consumption grade adds to the weekly total, which warns past its lines.
        /// </summary>
        private void NewTurnover(bool isInput)
        {
            DlgNewTurnover dlg = new DlgNewTurnover();
            dlg.Owner = this;
            dlg.IsInput_Output = isInput;
            if (dlg.ShowDialog() != true)
            {
                return;
            }

            // The dialog related the entry to its type and account, which put it in the context.
            Turnover turnover = dlg.Turnover;
            turnover.Account.balance += isInput ? turnover.sumOfMoney : -turnover.sumOfMoney;
            m_database.SaveChanges();

            if (!isInput && turnover.date.IsTheDayThisWeek()
                && turnover.TurnoverType.Grade.grade == (byte)GradeCategory.Consumption)
            {
                m_settings.WeekConsumption += turnover.sumOfMoney;
            }

            ShowDay(turnover.date);
            RefreshSurveys();
            ShowStatus();
        }

        /// <summary>
        /// Lists the entries of one day under its date.
        /// </summary>
        private void ShowDay(DateTime day)
        {
            m_day = day;
            Sifter daySifter = new Sifter(day);
            daySifter.DateTo = day;
            lstTurnovers.ItemsSource = m_database.Sift(daySifter).ToList();

            txbDay.DataContext = day;
            txbDay.Visibility = Visibility.Visible;
            pnlSummary.Visibility = Visibility.Collapsed;
        }

        private void SelectTurnover(Turnover turnover)
        {
            lstTurnovers.SelectedItem = turnover;
            lstTurnovers.ScrollIntoView(turnover);
        }

        /// <summary>
        /// Recalculates both surveys; a share over a half is drawn along the longer arc.
        /// </summary>
        private void RefreshSurveys()
        {
            m_dateFromTo.Refresh();

            arcOutput1.IsLargeArc = m_outputSurvey.Part1 > 0.5;
            arcOutput3.IsLargeArc = m_outputSurvey.Part3 > 0.5;
            arcInput1.IsLargeArc = m_inputSurvey.Part1 > 0.5;
            arcInput3.IsLargeArc = m_inputSurvey.Part3 > 0.5;
        }

        private void NewAccountForm()
        {
            m_newAccount = Account.CreateAccount(0, string.Empty, 0, (byte)AccountType.Cash, true);
            pnlNewAccount.DataContext = m_newAccount;
        }

        private void ShowStatus()
        {
            txbStatus.Text = string.Format("今天已记 {0} 笔流水", m_database.GetTodayTurnoverNum());
        }

        #endregion
    }
}
