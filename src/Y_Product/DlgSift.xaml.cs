/*
 * Edits a Sifter filter object in a modal WPF dialog. The caller must assign Sifter before the
 * window loads, because the grid's DataContext and every handler read it. Account and grade lists
 * come from the DataManager singleton. The turnover-type tree is built lazily: each directory node
 * carries a "*" placeholder that is replaced by real children on first expansion. Its checkboxes
 * add or remove IDs in Sifter.TurnoverTypeIDs. Validation results from bgSift are cached in
 * m_hasError, which cmdOK_CanExecute combines with a check that something is picked for the
 * current TypeSelection mode.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Data;

using Y_Product;
using System.Windows.Threading;
using System.Data.Objects;

namespace Y_Product
{
    public partial class DlgSift : Window
    {
        //////////////////////////////////////////////// Property ///////////////////////////////////////////////////////

        public Sifter Sifter { get; set; }

        /////////////////////////////////////////////// Constructor /////////////////////////////////////////////////////

        public DlgSift()
        {
            InitializeComponent();
            // Fetched here so that Window_Loaded and the other handlers can use it.
            m_database = DataManager.GetSingleton();
        }

        /////////////////////////////////////////////// Window Loaded ////////////////////////////////////////////////////

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cboAccount.ItemsSource = m_database.AllAccounts;
            cboGrade.ItemsSource = m_database.Grades;

            // Every binding inside grdSift resolves against this Sifter, so a null Sifter leaves
            // the whole form unbound.
            grdSift.DataContext = Sifter;

            // Turnover types /////////////////////////////////////////////////////////////////////
            foreach (TypeDirectory root in m_database.GetRootDirectories())
            {
                // Only root directories are created now; deeper levels are added in
                // trvTurnoverTypes_Expanded.
                TreeViewItem item = NewTypeDirectoryItem(parent: null, child: root);
                trvTurnoverTypes.Items.Add(item);
            }
        }

        //---------------------------------------------------------------------------

        private TreeViewItem NewTypeDirectoryItem(TreeViewItem parent, TypeDirectory child)
        {
            TreeViewItem item = new TreeViewItem();
            // The header CheckBox inherits this DataContext. That is what lets
            // Binding("IsChecked") reach the TypeDirectory and lets the check handlers recover it
            // from the sender.
            item.DataContext = child;

            CheckBox checkBox = new CheckBox();
            checkBox.Background = new SolidColorBrush(Colors.AliceBlue);

            // Label is "ID.title", e.g. ID 3 with title "Misc" shows "3.Misc".
            string tag = string.Format("{0}.{1}", child.ID , child.title);
            checkBox.Content = tag;

            Binding binding = new Binding("IsChecked");
            checkBox.SetBinding(CheckBox.IsCheckedProperty, binding);

            // WPF raises Checked and Unchecked whenever IsChecked changes, including changes that
            // arrive through the binding, not only on clicks.
            checkBox.Checked += new RoutedEventHandler(TypeDirectoryItem_Checked);
            checkBox.Unchecked += new RoutedEventHandler(TypeDirectoryItem_Unchecked);
            item.Header = checkBox;

            item.Padding = new Thickness(2);

            // The placeholder gives the node an expander arrow before its children exist;
            // trvTurnoverTypes_Expanded looks for it as the last item.
            item.Items.Add("*"); // 形成childs


            return item;
        }

        //------------------------------------------------------------------------------------------------------

        private void TypeDirectoryItem_Unchecked(object sender, RoutedEventArgs e)
        {
            TypeDirectory dir = (sender as CheckBox).DataContext as TypeDirectory;
            // The model is updated first, then Sifter.CheckTypeDirectory walks the directory
            // recursively, so IDs under unexpanded subdirectories are removed too.
            dir.CheckTypeDirectory(false);

            Sifter.CheckTypeDirectory(false, dir);
        }

        //-------------------------------------------------------------------------------------------------------

        private void TypeDirectoryItem_Checked(object sender, RoutedEventArgs e)
        {
            TypeDirectory dir = (sender as CheckBox).DataContext as TypeDirectory;
            dir.CheckTypeDirectory(true);

            Sifter.CheckTypeDirectory(true, dir);
        }

        //---------------------------------------------------------------------------

        private TreeViewItem NewTurnoverTypeItem(TreeViewItem parent, TurnoverType tt)
        {
            TreeViewItem item = new TreeViewItem();
            item.DataContext = tt;

            CheckBox checkBox = new CheckBox();
            // Colour follows the grade's direction flag: true is green, false is red.
            checkBox.Foreground = new SolidColorBrush(tt.Grade.direction ? Colors.Green : Colors.Red);

            // Placeholders are reordered so the grade comes first, e.g. ID 12, grade "A", kind
            // "Rent" shows "[A]12.Rent".
            string tag = string.Format("[{1}]{0}.{2}",  tt.ID, tt.Grade.grade, tt.kind);
            checkBox.Content = tag;

            Binding binding = new Binding("IsChecked");
            checkBox.SetBinding(CheckBox.IsCheckedProperty, binding);

            checkBox.Checked += new RoutedEventHandler(TurnoverTypeItem_Checked);
            checkBox.Unchecked += new RoutedEventHandler(TurnoverTypeItem_Unchecked);

            item.Header = checkBox;

            item.Padding = new Thickness(2);

            return item;
        }

        //-------------------------------------------------------------------------------------------------------

        private void TurnoverTypeItem_Checked(object sender, RoutedEventArgs e)
        {
            TurnoverType turnoverType = (TurnoverType)((CheckBox)sender).DataContext;
            // This guard keeps the list free of duplicates, since a checked parent directory may
            // already have added this ID.
            if (Sifter.TurnoverTypeIDs.Contains(turnoverType.ID) == false)
            {
                Sifter.TurnoverTypeIDs.Add(turnoverType.ID);
            }
        }

        //--------------------------------------------------------------------------------------------------------

        private void TurnoverTypeItem_Unchecked(object sender, RoutedEventArgs e)
        {
            TurnoverType turnoverType = (TurnoverType)((CheckBox)sender).DataContext;
            // List.Remove drops only the first match; because no duplicates are ever added, one
            // removal clears the ID completely.
            if (Sifter.TurnoverTypeIDs.Contains(turnoverType.ID))
            {
                Sifter.TurnoverTypeIDs.Remove(turnoverType.ID);
            }
        }

        #region Account and buttons
        private void ckbAllAccounts_Checked(object sender, RoutedEventArgs e)
        {
            // cboAccount is still null if this handler runs while InitializeComponent is applying
            // XAML values.
            if (cboAccount != null)
            {
                // Clearing the selection keeps "all accounts" and a specific account mutually
                // exclusive; cboAccount_SelectionChanged does the reverse.
                cboAccount.SelectedIndex = -1;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        private void cboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboAccount.SelectedIndex != -1)
            {
                ckbAllAccounts.IsChecked = false;
            }

            // The result is stored rather than returned because cmdOK_CanExecute reads m_hasError
            // on every requery.
            m_hasError = !bgSift.ValidateWithoutUpdate();
        }
        
        //--------------------------------------------------------------------------------------------------
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Passing true also restores the date range; Reset ends with IsAll = true.
            Sifter.Reset(true);
            m_hasError = !bgSift.ValidateWithoutUpdate();
        }

        //---------------------------------------------------------------------------------------------------

        private void btnAll_Click(object sender, RoutedEventArgs e)
        {
            // Closes without bgSift.CommitEdit, so edits pending in the form are not pushed into
            // Sifter.
            Sifter.IsAll = true;
            this.DialogResult = true;
        }
        #endregion

        ////////////////////////////////////////// Command ////////////////////////////////////////////

        #region command
        private void cmdOK_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (Sifter == null)
            {
                // Returning leaves CanExecute at its default false, keeping OK disabled.
                return;
            }

            // Starting at true means any TypeSelection value outside the three cases keeps OK
            // disabled.
            bool nothingPicked = true;

            switch (Sifter.TypeSelection)
            {
                case (byte)Sifter.TypeSelect.NoType: // ↑↓
                    // Direction-only filtering needs at least one of output or input checked.
                    nothingPicked = (ckbOutput.IsChecked == false && ckbInput.IsChecked == false);
                    break;

                case (byte)Sifter.TypeSelect.Grade: // 等级
                    nothingPicked = (cboGrade.SelectedIndex == -1);
                    break;

                case (byte)Sifter.TypeSelect.SomeType: // 账目种类
                    nothingPicked = (Sifter.TurnoverTypeIDs.Count == 0);
                    break;
            }

            // E.g. no validation error, Grade mode and grade index 2 selected gives true, so OK is
            // enabled.
            e.CanExecute = (!m_hasError && !nothingPicked);
        }

        //-------------------------------------------------------------------------------------------

        private void cmdOK_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Committing writes the form's values through Sifter's setters, each of which clears
            // IsAll. This has to happen before DialogResult closes the window.
            bgSift.CommitEdit();
            this.DialogResult = true;
        }

        //--------------------------------------- Textbox events -------------------------------------------------

        private void txtLow_GotFocus(object sender, RoutedEventArgs e)
        {
            txtLow.SelectionStart = 0;
            // Selects all text on focus, the same as TextBox_GotFocus but bound to txtLow alone.
            txtLow.SelectionLength = txtLow.Text.Length;
        }

        //-------------------------------------------------------------------------------------------------

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            // The as-cast plus null check lets this handler be attached to controls that are not
            // TextBoxes without throwing.
            if (textbox != null)
            {
                textbox.SelectionStart = 0;
                textbox.SelectionLength = textbox.Text.Length;
            }
        }

        //-------------------------------------------------------------------------------------------

        private void TypeSelection_Click(object sender, RoutedEventArgs e)
        {
            // Each radio button's Tag holds a TypeSelect code as text, e.g. "1" becomes Grade; a
            // non-numeric Tag makes byte.Parse throw.
            Sifter.TypeSelection = byte.Parse(((RadioButton)sender).Tag.ToString());
            m_hasError = !bgSift.ValidateWithoutUpdate();
        }

        //---------------------------------------------------------------------------------------------

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            m_hasError = !bgSift.ValidateWithoutUpdate();
        }

        //--------------------------------------------------------------------------------------------

        private void trvTurnoverTypes_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles from nested items up to the tree, so e.Source is the item actually
            // expanded at any depth.
            TreeViewItem item = e.Source as TreeViewItem;
            if (item.Items.Count == 0)
            {
                return;
            }

            string s = item.Items[item.Items.Count - 1] as string;
            // Only an item whose last child is still the "*" placeholder is populated; once the
            // placeholder is removed, later expansions return here.
            if (s == null || s != "*")
            {
                return;
            }

            item.Items.RemoveAt(item.Items.Count - 1); // 取消占位符 '*'

            TypeDirectory typeDir = item.DataContext as TypeDirectory;
            // Subdirectories are added before leaf turnover types, and the leaves are ordered by
            // kind.
            foreach (var td in typeDir.Children) // 子目录项
            {
                TreeViewItem tempItem = NewTypeDirectoryItem(parent: item, child: td);
                item.Items.Add(tempItem);
            }

            foreach (var tt in typeDir.TurnoverTypes.OrderBy(tt => tt.kind)) // 具体种类项
            {
                TreeViewItem tempItem = NewTurnoverTypeItem(parent: item, tt: tt);
                item.Items.Add(tempItem);
            }
        }
        #endregion

        private DataManager m_database = null;
        /// <summary>
        /// Starts false, so OK can be enabled before any validation has run.
        /// </summary>
        private bool m_hasError;
    }
}
