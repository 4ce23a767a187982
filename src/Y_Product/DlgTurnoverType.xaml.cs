using System;
using System.Windows;
using System.Windows.Input;

namespace Y_Product
{
    /// <summary>
    /// Adds or edits a turnover type: its kind and its grade of the given direction.
    /// </summary>
    public partial class DlgTurnoverType : Window
    {
        private bool m_isNew;
        private bool m_direction;

        /// <summary>
        /// Must be set before the dialog is shown; OK writes the kind and grade into it.
        /// </summary>
        public TurnoverType TurnoverType { get; set; }

        public DlgTurnoverType(bool isNew, bool direction)
        {
            InitializeComponent();

            m_isNew = isNew;
            m_direction = direction;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = m_isNew ? "添加流水类型" : "修改流水类型";
            cboGrade.ItemsSource = DataManager.GetSingleton().GetGrades(m_direction);

            if (!m_isNew)
            {
                txtKind.Text = TurnoverType.kind;
                cboGrade.SelectedItem = TurnoverType.Grade;
            }

            txtKind.Focus();
        }

        private void cmdOK_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = txtKind.Text.Length != 0 && cboGrade.SelectedIndex != -1;
        }

        private void cmdOK_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting Grade also sets gradeID, and relates a new type to the context.
            TurnoverType.kind = txtKind.Text;
            TurnoverType.Grade = cboGrade.SelectedItem as Grade;

            this.DialogResult = true;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
