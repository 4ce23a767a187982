/*
 * Collects one new income or expense entry in a Turnover object that is bound to the form grid,
 * and the caller reads Turnover after DialogResult becomes true. Before the dialog is shown,
 * IsInput_Output must be set and Owner must not be null, because Window_Loaded reads both.
 * Window_Loaded fills the account list from the DataManager singleton, preselects the first cash
 * account and tells the type tree which direction to show. Any change to the amount or the account
 * reruns the low-balance check. On OK, the selected tree node's TurnoverType and the selected
 * account are copied into Turnover.
 */
using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Data.SqlServerCe;

namespace Y_Product
{
    /// <summary>
    /// DlgNewTurnover.xaml 的交互逻辑
    /// </summary>
    public partial class DlgNewTurnover : Window
    {
        private DataManager m_database;
        /// <summary>
        /// The setter can swap this object, but the constructor attaches the PropertyChanged
        /// handler only to the first instance.
        /// </summary>
        private Turnover m_turnover = new Turnover();

        /// <summary>
        /// 收入或支出
        /// </summary>
        private bool m_isInput_Output;

        /// <summary>
        /// 收入或支出
        /// </summary>
        public bool IsInput_Output
        {
            get { return m_isInput_Output; }
            set { m_isInput_Output = value; }
        }
        public Turnover Turnover
        {
            get { return m_turnover; }
            set { m_turnover = value; }
        }

        public DlgNewTurnover()
        {
            InitializeComponent();

            m_database = DataManager.GetSingleton();

            // Defaults the entry to today's date with no time part.
            this.Turnover.date = DateTime.Today;

            // This makes amount edits trigger the balance warning as well as account changes.
            this.Turnover.PropertyChanged += Turnover_PropertyChanged;
        }

        private void Turnover_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //检查账目的余额
            if (e.PropertyName == "sumOfMoney")
            {
                TryCheckBalance();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Top = Owner.Top;
            if (IsInput_Output)
            {
                Left = Owner.Left;
            }
            else
            {
                // Expense dialogs open at the owner's horizontal middle, so an owner with Left 100
                // and Width 800 puts this window at Left 500.
                Left = Owner.Left + Owner.Width / 2d;
            }

            this.Title = IsInput_Output ? "新增收入账目" : "新增支出账目";

            this.cboAccount.ItemsSource = m_database.GetEffectiveAccounts();
            grdAddTurnover.DataContext = Turnover;

            //选中“现金账户”
            Account cashAccount = m_database.GetFirstCashAccount();
            // Matches by ID, not by reference, because the combo items come from a separate query;
            // with no cash account the IDs never match and nothing is selected.
            for (int i = 0; i != this.cboAccount.Items.Count; i++)
            {
                if ((this.cboAccount.Items[i] as Account).ID == cashAccount?.ID)
                {
                    this.cboAccount.SelectedIndex = i;
                    break;
                }
            }

            //置树的类型
            uctTurnoverTypes.m_direction = IsInput_Output;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void cmdOK_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Enter runs OK without leaving the amount box, so its LostFocus binding is written here.
            if (txtSumOfMoney.IsKeyboardFocused)
                txtSumOfMoney.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            TreeView trvConstituent = uctTurnoverTypes.trvTurnoverTypes;
            // CanExecute enables OK only when this DataContext is a TurnoverType.
            Turnover.TurnoverType = (trvConstituent.SelectedItem as TreeViewItem).DataContext as TurnoverType;
            Turnover.Account = cboAccount.SelectedItem as Account;

            this.DialogResult = true;
        }

        private void cmdOK_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            TreeView trvConstituent = uctTurnoverTypes.trvTurnoverTypes;

            TreeViewItem selectedItem = trvConstituent.SelectedItem as TreeViewItem;
            // Returning early leaves CanExecute at false, so OK stays disabled while no tree node
            // is selected.
            if (selectedItem == null)
                return;

            e.CanExecute = (selectedItem.DataContext is TurnoverType) && cboAccount.SelectedIndex != -1;
        }

        private void txtSumOfMoney_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selects the whole amount so that typing replaces it.
            txtSumOfMoney.SelectionStart = 0;
            txtSumOfMoney.SelectionLength = txtSumOfMoney.Text.Length;
        }

        private void cboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TryCheckBalance();
        }

        private void TryCheckBalance()
        {
            //余额不足，等待确认
            if (!m_isInput_Output && Turnover.sumOfMoney > (cboAccount.SelectedItem as Account)?.balance)
            {
                MessageBox.Show("注意：账户余额不足！", "支出", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void btnCalculator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A launch failure is reported in a message box and not thrown.
                Process.Start("calc.exe");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "打开计算器失败", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void cboAccount_DropDownClosed(object sender, EventArgs e)
        {
            // Moves the user on to the amount after an account is picked.
            txtSumOfMoney.Focus();
        }

        private void uctTurnoverTypes_SelectTreeNode(object sender, RoutedEventArgs e)
        {
            txtRemark.Focus();
        }
    }
}
