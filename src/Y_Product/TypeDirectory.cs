/*
 * Entity class for a directory node in a tree: each node has an optional Parent, child directories
 * and TurnoverType members, all reached through Entity Framework relationships, plus an unmapped
 * tri-state IsChecked. Checking a node pushes the definite value down to every descendant and then
 * walks upward. On the way up, VerifyCheckedState sets each ancestor to true or false when all its
 * members agree and to null when they differ. The extension class adds an ancestor lookup, a
 * recursive check-all helper and a test of whether a date falls in the current week.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Y_Product
{
    /*
CREATE TABLE [TypeDirectory] (
  [ID] integer PRIMARY KEY NOT NULL,
  [title] nvarchar(50) NOT NULL,
  [parentID] integer NULL
);
     * */
    /// <summary>
    /// 数据查询辅助枚举法
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "TypeDirectory")]
    public class TypeDirectory : EntityObject
    {
        // Basic notifying property. Implementation is obvious.

        private bool? _isChecked = false;
        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetIsChecked(value, true, true); }
        }
        /// <summary>
        /// updateChildren and updateParent keep the two directions apart: a push downward does not
        /// make each visited child recompute its parent, and the recomputation upward does not push
        /// the aggregate back down over mixed children.
        /// </summary>
        void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            if (value == _isChecked)
                return;

            _isChecked = value;

            // A null state has no value to copy, so it only propagates upward; true or false
            // overwrites every subdirectory recursively and every direct member type.
            if (updateChildren && _isChecked.HasValue)
            {
                foreach (TypeDirectory item in this.Children)
                {
                    item.SetIsChecked(value, true, false);
                }
                foreach (TurnoverType item in this.TurnoverTypes)
                    item.SetIsChecked(value, false);
            }

            // The parent is called only after this node's field is updated, since
            // VerifyCheckedState reads IsChecked of every member.
            if (updateParent && this.Parent != null)
                this.Parent.VerifyCheckedState();

            this.OnPropertyChanged("IsChecked");

        }

        /// <summary>
        /// Aggregates members in two groups, subdirectories and types, each yielding its members'
        /// shared value or null at the first mismatch. If one group is empty the other decides; if
        /// both have members they must agree, else the result is null. With no members at all the
        /// result is false. Example: types true, true and no subdirectories give true; types true,
        /// false give null.
        /// </summary>
        public void VerifyCheckedState()
        {
            bool? state = false;
            int i = 0;
            foreach (TypeDirectory child in this.Children)
            {
                if (i++ == 0)
                    state = child.IsChecked;
                else if (state != child.IsChecked)
                {
                    state = null;
                    break;
                }
            }
            int j = 0;
            bool? state2 = false;
            foreach (TurnoverType child in this.TurnoverTypes)
            {
                if (j++ == 0)
                    state2 = child.IsChecked;
                else if (state2 != child.IsChecked)
                {
                    state2 = null;
                    break;
                }
            }
            bool? result;
            if (i == 0) result = state2;
            else if (j == 0) result = state;
            else
            {
                if (state2 != state)
                    result = null;
                else
                    result = state;
            }
            // Passes updateChildren false so the aggregate, especially null, is not pushed back
            // down, and updateParent true so the change keeps rolling up until a level's value
            // stays the same or the root is reached.
            this.SetIsChecked(result, false, true);
        }

        /// <summary>
        /// Sets only the non-nullable fields; parentID stays null and the instance is not added to
        /// any context.
        /// </summary>
        public static TypeDirectory CreateTypeDirectory(Int32 id, string title)
        {
            // 按照规定，PK要传入默认值。
            TypeDirectory typeDirectory = new TypeDirectory()
            {
                ID = id,
                title = title
            };
            return typeDirectory;
        }

        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public Int32 ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private Int32 _ID;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string title
        {
            get { return _title; }
            set
            {
                ReportPropertyChanging("title");
                _title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("title");
            }
        }
        private string _title;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> parentID
        {
            get { return _parentID; }
            set
            {
                ReportPropertyChanging("parentID");
                _parentID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("parentID");
            }
        }
        private Nullable<Int32> _parentID;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_TypeDirectory_TurnoverType", "TurnoverType")]
        public EntityCollection<TurnoverType> TurnoverTypes
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TurnoverType>("Y_Model.Reference_TypeDirectory_TurnoverType", "TurnoverType");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TurnoverType>("Y_Model.Reference_TypeDirectory_TurnoverType", "TurnoverType", value);
                }
            }
        }

        /// <summary>
        /// Children and Parent are the two ends of the same Reference_Self relationship, told apart
        /// by the role names TypeDirectory1 and TypeDirectory.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_Self", "TypeDirectory1")]
        public EntityCollection<TypeDirectory> Children
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TypeDirectory>("Y_Model.Reference_Self", "TypeDirectory1");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TypeDirectory>("Y_Model.Reference_Self", "TypeDirectory1", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_Self", "TypeDirectory")]
        public TypeDirectory Parent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TypeDirectory>("Y_Model.Reference_Self", "TypeDirectory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TypeDirectory>("Y_Model.Reference_Self", "TypeDirectory").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<TypeDirectory> ParentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TypeDirectory>("Y_Model.Reference_Self", "TypeDirectory");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TypeDirectory>("Y_Model.Reference_Self", "TypeDirectory", value);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// 业务分类扩展方法
    /// </summary>
    public static class Y_ExtensionMethods
    {
        /// <summary>
        /// 判断当前类是否为指定目录的子目录
        /// </summary>
        /// <param name="lhs">子目录</param>
        /// <param name="rhs">子目录的父目录</param>
        /// <returns>存在返回true，不存在返回false</returns>
        /// <remarks>可以用递归实现，但需要记录一个数字来区分首次调用的情况</remarks>
        public static bool IsMyRoot(this TypeDirectory lhs, TypeDirectory rhs)
        {
            // Without this guard, a null rhs would match the null reached past the root and return
            // true.
            if (rhs == null)
                return false;
            // The walk starts at lhs.Parent, so a directory is not its own root; e.g. for C under
            // B under A, C.IsMyRoot(A) is true and A.IsMyRoot(C) is false.
            TypeDirectory root = lhs.Parent;
            while (root != rhs && root != null)
                root = root.Parent;
            return root == rhs;
        }

        /// <summary>
        /// 遍历根目录下的类型
        /// </summary>
        /// <param name="td">根目录</param>
        /// <param name="isChecked">是否选中</param>
        public static void CheckTypeDirectory(this TypeDirectory td, bool isChecked)
        {
            // td's own IsChecked is not assigned here; each member's setter asks its parent to
            // recompute, and that updates td along the way.
            foreach (var it in td.TurnoverTypes)
            {
                it.IsChecked = isChecked;
            }
            foreach (var it in td.Children)
            {
                // Setting a subdirectory's IsChecked already pushes the value through its subtree
                // when the value changes, so the recursive call mainly meets equal values that
                // SetIsChecked skips. It still reaches the descendants of a subdirectory whose own
                // value was already equal.
                it.IsChecked = isChecked;
                CheckTypeDirectory(it, isChecked);
            }
        }

        /// <summary>
        /// 判断指定日期是否为本周日期
        /// </summary>
        /// <param name="vDate">被判定的日期</param>
        /// <returns>是本周的日期返回true，否则返回false</returns>
        /// <remarks>判断星期x，返回本周的周日期。</remarks>
        public static bool IsTheDayThisWeek(this DateTime vDate)
        {
            //定义比较的两个日期字段。
            DateTime vWeekStart, vWeekEnd, vDayWeekStart, vDayWeekEnd;
            //首先获得当前周日期
            Y_Tools.GetWeekDate(DateTime.Today,
                (AppSettings.GetSingleton().FirstDayOfWeek) ?DayOfWeek.Sunday: DayOfWeek.Monday, out vWeekStart, out vWeekEnd); //当前样本时间
            Y_Tools.GetWeekDate(vDate,
                (AppSettings.GetSingleton().FirstDayOfWeek) ? DayOfWeek.Sunday : DayOfWeek.Monday, out vDayWeekStart, out vDayWeekEnd);//被判定的时间
            // True when both dates produce the same week start and end from Y_Tools.GetWeekDate;
            // the week begins on Sunday when AppSettings.FirstDayOfWeek is true and on Monday
            // otherwise.
            return vWeekStart == vDayWeekStart && vDayWeekEnd == vWeekEnd;
        }
    }
}
