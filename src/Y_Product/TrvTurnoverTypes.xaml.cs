/*
 * Shows a lazily loaded tree of type directories and of the turnover types for one direction, and
 * edits them through context menus that save each change through the DataManager. Directory nodes
 * start with a "*" child; expanding one replaces it with its subdirectories and with the types
 * whose Grade.direction matches m_direction. Menu handlers act on the tree's SelectedItem, which a
 * right-click sets first in TreeViewItem_PreviewMouseDown. Moving takes two steps: a move menu
 * stores the node in m_sourceItem, and the next selection, handled in TreeViewItem_Selected,
 * carries out the move and clears it. Clicking a type node or adding a type raises the bubbling
 * SelectTreeNode event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.VisualBasic;
using ObveLin;


namespace Y_Product
{
    /// <summary>
    /// TrvTurnoverTypes.xaml 的交互逻辑
    /// </summary>


    public partial class TrvTurnoverTypes : UserControl
    {
        /// <summary>
        /// Bubbling routed event with no payload, raised after a type node gets a mouse-up and
        /// after a new type is saved, so containing elements can react to the current type
        /// selection.
        /// </summary>
        public static readonly RoutedEvent SelectTreeNodeEvent =
            EventManager.RegisterRoutedEvent("SelectTreeNode", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(TrvTurnoverTypes));
        public event RoutedEventHandler SelectTreeNode
        {
            add { AddHandler(SelectTreeNodeEvent, value); }
            remove { RemoveHandler(SelectTreeNodeEvent, value); }
        }

        /// <summary>
        /// Filters which turnover types appear under each directory when it is expanded and is
        /// handed to DlgTurnoverType; directories themselves are shown for both values.
        /// </summary>
        public bool m_direction; // 进账/出账=true/false
        private DataManager m_database;
        /// <summary>
        /// Non-null only while a move is pending; TreeViewItem_Selected treats the next selected
        /// node as the move target and then resets this to null.
        /// </summary>
        private TreeViewItem m_sourceItem = null; // 待移动项
        private BitmapImage m_openFolder = new BitmapImage(new Uri("Icons/OpenFolder.png", UriKind.Relative));
        private BitmapImage m_closedFolder = new BitmapImage(new Uri("Icons/ClosedFolder.png", UriKind.Relative));

        public TrvTurnoverTypes()
        {
            InitializeComponent();
            m_database = DataManager.GetSingleton();
        }

        #region - 构造TreeViewItem的方法 -

        /// <summary>
        /// Binds the header with no path, so the converter receives the whole TypeDirectory; a
        /// change to one of its properties alone does not refresh the header, which is why rename
        /// resets DataContext.
        /// </summary>
        private TreeViewItem NewTypeDirectoryItem(TypeDirectory child) // 获取目录条目
        {
            TreeViewItem tvi = new TreeViewItem();
            tvi.DataContext = child;
            Binding b = new Binding();
            b.Mode = BindingMode.OneWay;
            TypeDirectoryItemConverter tdic = new TypeDirectoryItemConverter();
            tdic.Big_SmallSize = true;
            b.Converter = tdic;
            tvi.SetBinding(TreeViewItem.HeaderProperty, b);
            tvi.Margin = new Thickness(1);
            tvi.ContextMenu = this.FindResource("DirectoryMenu") as ContextMenu;
            tvi.PreviewMouseDown += new MouseButtonEventHandler(TreeViewItem_PreviewMouseDown);
            // Placeholder child that makes the expander arrow show; trvTurnoverTypes_Expanded
            // swaps it for the real children on the first expand.
            tvi.Items.Add("*");
            return tvi;
        }
        private TreeViewItem NewTurnoverTypeItem(TurnoverType tt) // 获取类型条目
        {
            TreeViewItem tviTT = new TreeViewItem();
            tviTT.DataContext = tt;
            // 条目内容设置
            Binding b1 = new Binding("ID");
            // The four values ID, Grade.direction, Grade.grade and kind reach the converter in
            // this order, so the converter's value indexes depend on the order of these Add calls.
            Binding b2 = new Binding("Grade.direction");
            Binding b3 = new Binding("Grade.grade");
            Binding b4 = new Binding("kind");
            MultiBinding mb = new MultiBinding();
            mb.Bindings.Add(b1); mb.Bindings.Add(b2); mb.Bindings.Add(b3); mb.Bindings.Add(b4);
            TurnoverTypeItemConverter ttic = new TurnoverTypeItemConverter();
            ttic.Big_SmallSize = true;
            mb.Converter = ttic;
            mb.Mode = BindingMode.OneWay;
            tviTT.SetBinding(TreeViewItem.HeaderProperty, mb);
            tviTT.Margin = new Thickness(1);
            // 设置右键菜单
            tviTT.ContextMenu = this.FindResource("TurnoverTypeMenu") as ContextMenu;
            tviTT.PreviewMouseDown += new MouseButtonEventHandler(TreeViewItem_PreviewMouseDown);
            tviTT.MouseUp += new MouseButtonEventHandler(TurnoverTypeItem_MouseUp);
            return tviTT;
        }

        #endregion

        private void TurnoverTypeItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs rea = new RoutedEventArgs(SelectTreeNodeEvent);
            this.RaiseEvent(rea);
        }

        private void trvTurnoverTypes_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles up from nested items, so OriginalSource names the item that
            // actually expanded rather than the tree.
            TreeViewItem tvi = e.OriginalSource as TreeViewItem;
            StackPanel sp = tvi.Header as StackPanel;
            // Only headers built as a StackPanel with an Image first get the open-folder icon; any
            // other header ends the handler before loading.
            if (sp == null) return;
            Image img = sp.Children[0] as Image;
            img.Source = m_openFolder;
            // Children load only when the last item is still the "*" placeholder, so expanding
            // again never adds duplicates.
            if (tvi.Items.Count == 0) return;
            string str = tvi.Items[tvi.Items.Count - 1] as string;
            if (str == null) return;
            if (str != "*") return;
            tvi.Items.RemoveAt(tvi.Items.Count - 1);
            TypeDirectory curTD = tvi.DataContext as TypeDirectory;
            foreach (TypeDirectory td in curTD.Children)
            {
                tvi.Items.Add(NewTypeDirectoryItem(td));
            }
            // 当前目录下的所有流水类型
            foreach (TurnoverType turnoverType in from tt in curTD.TurnoverTypes
                                                  where tt.Grade.direction == this.m_direction
                                                  orderby tt.kind
                                                  select tt)
            {
                tvi.Items.Add(NewTurnoverTypeItem(turnoverType));
            }
        }

        #region - 右键菜单项事件代码 -

        private void mnNewDirectory_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = this.trvTurnoverTypes.SelectedItem as TreeViewItem;
            // For a context menu, DataContext follows the node it was opened on, so this is the
            // directory that was right-clicked.
            TypeDirectory curTD = (sender as MenuItem).DataContext as TypeDirectory;
            string name = Interaction.InputBox(string.Format("在【{0}.{1}】下创建子目录，\n请输入新目录的标题：",
                curTD.ID, curTD.title), "新建目录");
            // Cancelling the InputBox yields an empty string, which ends the method without a
            // change, as does an empty title.
            if (string.IsNullOrEmpty(name)) return;
            if (name.Length > 15)
            {
                MessageBox.Show("目录标题的长度不得超过15个字符！", "新建目录",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            TypeDirectory newDir = TypeDirectory.CreateTypeDirectory(0, name);
            newDir.parentID = curTD.ID;
            // Adding to the parent's Children attaches the new directory to the data context, so
            // SaveChanges inserts it.
            curTD.Children.Add(newDir);
            m_database.SaveChanges();
            // A folder that still holds the "*" placeholder loads the new one on its first expand.
            if (!selectedTvi.Items.Contains("*"))
            {
                selectedTvi.Items.Add(NewTypeDirectoryItem(newDir));
            }
        }

        private void mnRenameDirectory_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = (TreeViewItem)this.trvTurnoverTypes.SelectedItem;
            TypeDirectory curTD = selectedTvi.DataContext as TypeDirectory;
            string newName = Interaction.InputBox(string.Format("把目录【{0}.{1}】的标题修改为：",
                curTD.ID, curTD.title), "重命名目录", curTD.title);
            if (string.IsNullOrEmpty(newName)) return;
            if (newName.Length > 15)
            {
                MessageBox.Show("目录标题的长度不得超过15个字符！", "重命名目录",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            curTD.title = newName;
            m_database.SaveChanges();
            // Clearing and then restoring DataContext forces the path-less header binding to run
            // the converter again and show the new title.
            selectedTvi.DataContext = null;
            selectedTvi.DataContext = curTD;
        }

        private void mnRemoveDirectory_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = (TreeViewItem)this.trvTurnoverTypes.SelectedItem;
            TypeDirectory curTD = selectedTvi.DataContext as TypeDirectory;
            string str = string.Format("您确定要移除目录【{0}.{1}】吗？\n其下所对应的子目录、流水类型及流水类型所对应的流水记录也将一并删除。", curTD.ID, curTD.title);
            MessageBoxResult mbr = MessageBox.Show(str, "移除目录", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (mbr == MessageBoxResult.Cancel) return;

            // Read before the delete; a null value means the item sits directly in the tree and
            // not inside a parent item.
            int? parentID = curTD.parentID;
            // The store does not cascade a directory to its subdirectories, so the whole subtree is
            // loaded (lazily, level by level) for the model's cascade to delete every subdirectory.
            void LoadSubtree(TypeDirectory td) { foreach (TypeDirectory child in td.Children) LoadSubtree(child); }
            LoadSubtree(curTD);
            m_database.ObjectContext.TypeDirectories.DeleteObject(curTD);
            m_database.SaveChanges();
            if (parentID == null)
            {
                trvTurnoverTypes.Items.Remove(selectedTvi);
            }
            else
            {
                (selectedTvi.Parent as TreeViewItem).Items.Remove(selectedTvi);
            }
        }

        /// <summary>
        /// The new type is added to the selected directory; the tree item is created only if that
        /// folder has already been expanded, and SelectTreeNode is raised in both cases.
        /// </summary>
        private void mnAddTurnoverType_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = (TreeViewItem)this.trvTurnoverTypes.SelectedItem;
            TypeDirectory curTD = selectedTvi.DataContext as TypeDirectory;

            DlgTurnoverType dlg = new DlgTurnoverType(true, m_direction);
            dlg.TurnoverType = new TurnoverType();
            if (dlg.ShowDialog() == true)
            {
                curTD.TurnoverTypes.Add(dlg.TurnoverType);
                m_database.SaveChanges();
                // An empty folder or one whose last item is a real node is already loaded, so the
                // new type is added and selected at once; a folder still holding "*" will load it
                // on expand.
                string str = selectedTvi.Items.Count == 0 ? null : selectedTvi.Items[selectedTvi.Items.Count - 1] as string;
                if (str == null || str != "*")
                {
                    TreeViewItem newTviTT = this.NewTurnoverTypeItem(dlg.TurnoverType);
                    selectedTvi.Items.Add(newTviTT);
                    newTviTT.IsSelected = true;
                }

                RoutedEventArgs rea = new RoutedEventArgs(SelectTreeNodeEvent);
                this.RaiseEvent(rea);
            }
        }

        private void mnModifyTurnoverType_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = (TreeViewItem)this.trvTurnoverTypes.SelectedItem;
            TurnoverType tt = selectedTvi.DataContext as TurnoverType;

            DlgTurnoverType dlg = new DlgTurnoverType(false, m_direction);
            dlg.TurnoverType = tt;
            if (dlg.ShowDialog() == true)
            {
                m_database.SaveChanges();
                // Same DataContext reset as for a rename, so the type's header shows the values
                // the dialog changed.
                selectedTvi.DataContext = null;
                selectedTvi.DataContext = tt;
            }
        }

        private void mnDeleteTurnoverType_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = (TreeViewItem)this.trvTurnoverTypes.SelectedItem;
            TurnoverType tt = selectedTvi.DataContext as TurnoverType;

            // With Grade.direction true, Grade.grade 2 and kind "Rent", the label reads
            // "(+)[2].Rent"; false gives "-".
            string str = string.Format("您确定要删除流水类型【({0})[{1}].{2}】吗？\n其下所对应的流水记录也将一并删除。", tt.Grade.direction ? "+" : "-", tt.Grade.grade, tt.kind);
            if (MessageBoxResult.Cancel == MessageBox.Show(str, "删除流水类型",
                MessageBoxButton.OKCancel, MessageBoxImage.Question)) return;

            m_database.ObjectContext.TurnoverTypes.DeleteObject(tt);
            m_database.SaveChanges();
            (selectedTvi.Parent as TreeViewItem).Items.Remove(selectedTvi);
        }

		private void mnMoveDirectory_Click(object sender, RoutedEventArgs e)
		{
			TypeDirectory curTD = ((TreeViewItem)this.trvTurnoverTypes.SelectedItem).DataContext as TypeDirectory;
			string str = string.Format("移动目录【{0}.{1}】", curTD.ID, curTD.title);
			MessageBoxResult mbr = MessageBox.Show(@"请选中您要移向的目标目录。", str,
				MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
			if (mbr == MessageBoxResult.OK)
			{
				// Starts move mode; nothing is changed until the user selects a target directory.
				this.m_sourceItem = this.trvTurnoverTypes.SelectedItem as TreeViewItem;
			}
		}

        private void mnSetAsRootDirectory_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedTvi = (TreeViewItem)this.trvTurnoverTypes.SelectedItem;
            TypeDirectory td = selectedTvi.DataContext as TypeDirectory;
            string str = string.Format("目录【{0}.{1}】", td.ID, td.title);
            if (td.parentID == null)
            {
                MessageBox.Show(str + "已为根目录！", "设置根目录", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            MessageBoxResult mbr = MessageBox.Show(string.Format("确定把{0}设为根目录吗？", str),
                "设置根目录", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (mbr == MessageBoxResult.OK)
            {
                // Clearing parentID turns the directory into a root; its tree item, with any
                // children already loaded, moves from its parent item to the top level.
                td.parentID = null;
                m_database.SaveChanges();
                (selectedTvi.Parent as TreeViewItem).Items.Remove(selectedTvi);
                this.trvTurnoverTypes.Items.Add(selectedTvi);
            }
        }

        private void mnMoveTurnoverType_Click(object sender, RoutedEventArgs e)
		{
			TurnoverType tt = ((TreeViewItem)this.trvTurnoverTypes.SelectedItem).DataContext as TurnoverType;
			string str = string.Format("移动类型【({0})[{1}].{2}】", tt.Grade.direction ? "+" : "-",
                tt.Grade.grade, tt.kind);
			string str2 = "即将移动流水类型，请：\r\n点击“确定”然后选中目标目录以执行移动；\r\n或点击“取消”以放弃移动。";
			MessageBoxResult mbr = MessageBox.Show(str2, str, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
			if (mbr == MessageBoxResult.OK)
			{
				this.m_sourceItem = this.trvTurnoverTypes.SelectedItem as TreeViewItem;
			}
		}

		private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
		{
			// Outside move mode selection needs no handling here.
			if (this.m_sourceItem == null) return;
			TreeViewItem tvi = e.Source as TreeViewItem;
			// A type node cannot be a target; the pending move is cancelled, not kept for another
			// try.
			if (tvi.DataContext is TurnoverType)
			{
				MessageBox.Show("不能把各种节点移动到类型节点中！", "移动节点", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				this.m_sourceItem = null;
				return;
			}
			if (this.m_sourceItem.DataContext is TypeDirectory)
			{
				TypeDirectory sourceTd = this.m_sourceItem.DataContext as TypeDirectory;
				TypeDirectory desTd = tvi.DataContext as TypeDirectory;
				// If IsMyRoot(desTd, sourceTd) is true the move is refused and move mode ends
				// without a change.
				if (Y_ExtensionMethods.IsMyRoot(desTd, sourceTd))
				{
					MessageBox.Show("不能把上级目录移动到下级目录下！", "移动目录", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					this.m_sourceItem = null;
					return;
				}
				// The source item is removed from the tree root or from its parent item, depending
				// on where a directory with that parentID is shown.
				if (sourceTd.parentID == null)
				{
					this.trvTurnoverTypes.Items.Remove(this.m_sourceItem);
				}
				else
				{
                    (this.m_sourceItem.Parent as TreeViewItem).Items.Remove(this.m_sourceItem);
				}
				// Changing the navigation property re-parents the directory; SaveChanges then
				// writes the new parent.
				sourceTd.Parent = desTd;
				m_database.SaveChanges();
				// A never-expanded target gets no item now; it will load the moved node from the
				// database on expand.
				if (!tvi.Items.Contains("*"))
				{
					tvi.Items.Add(NewTypeDirectoryItem(sourceTd));
				}
			}
			else
			{
				TurnoverType tt = this.m_sourceItem.DataContext as TurnoverType;
				TypeDirectory desTd = tvi.DataContext as TypeDirectory;
				// Moving a type into its current directory only shows a notice; move mode still
				// ends below.
				if (tt.dirID == desTd.ID)
				{
					MessageBox.Show("该流水类型已位于此目录下！", "移动类型", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				}
				else
				{
					// A type is re-parented through its dirID foreign key, while directories use
					// the Parent navigation property.
					tt.dirID = desTd.ID;
					m_database.SaveChanges();
					(this.m_sourceItem.Parent as TreeViewItem).Items.Remove(this.m_sourceItem);
					if (!tvi.Items.Contains("*"))
					{
						tvi.Items.Add(NewTurnoverTypeItem(tt));
					}
				}
			}
			// Reached after every completed move, so a single target selection ends move mode.
			this.m_sourceItem = null;
		}

        #endregion

        /// <summary>
        /// Builds a directory with no parent, so GetRootDirectories lists it next time; it is added
        /// to the object set directly because there is no parent collection.
        /// </summary>
        private void btnNewRootDirectory_Click(object sender, RoutedEventArgs e)
        {
            string name = Interaction.InputBox("请输入新目录的标题：", "创建根目录");
            if (string.IsNullOrEmpty(name)) return;
            if (name.Length > 15)
            {
                MessageBox.Show("目录标题的长度不得超过15个字符！", "创建根目录",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            TypeDirectory newDir = TypeDirectory.CreateTypeDirectory(0, name);
            m_database.ObjectContext.TypeDirectories.AddObject(newDir);
            m_database.SaveChanges();
            trvTurnoverTypes.Items.Add(NewTypeDirectoryItem(newDir));
        }

        /// <summary>
        /// Preview events tunnel from the outer item to the inner one, so with nested items the
        /// innermost clicked node is selected last and context menu handlers read it from
        /// SelectedItem.
        /// </summary>
        private void TreeViewItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem tvi = (TreeViewItem)sender;
            if (tvi == null) return;
            // Only a right-click with the left button up selects; left clicks keep the TreeView's
            // normal selection handling.
            if (e.RightButton == MouseButtonState.Pressed && e.LeftButton == MouseButtonState.Released)
            {
                tvi.IsSelected = true;
            }
        }

        private void trvTurnoverTypes_Collapsed(object sender, RoutedEventArgs e)
        {
            // Mirrors the expand handler by swapping the header's first Image to the closed-folder
            // icon; the loaded children stay in place.
            TreeViewItem tvi = e.OriginalSource as TreeViewItem;
            StackPanel sp = tvi.Header as StackPanel;
            if (sp == null) return;
            Image img = sp.Children[0] as Image;
            img.Source = m_closedFolder;
        }

        private void btnRefreshTreeView_Click(object sender, RoutedEventArgs e)
        {
            // Pending changes are saved before the rebuild, which drops all loaded nodes and
            // expansion state and leaves only roots holding "*" placeholders.
            m_database.SaveChanges();
            RefreshTreeView();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) // 加载树型图数据
        {
            RefreshTreeView();
        }

        private void RefreshTreeView()
        {
            // 加载树型图根节点
            trvTurnoverTypes.Items.Clear();
            // The tree is rebuilt from scratch, so calling this after the first load discards any
            // items already shown.
            foreach (TypeDirectory rootDir in m_database.GetRootDirectories())
            {
                trvTurnoverTypes.Items.Add(NewTypeDirectoryItem(rootDir));
            }
        }
    }
}
