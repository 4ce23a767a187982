/*
 * Entity class for one TurnoverType row mapped by Entity Framework, with scalar properties ID,
 * kind, gradeID and dirID and navigation properties to its Grade, its Turnovers and its owning
 * TypeDirectory. It adds an unmapped tri-state IsChecked flag used for check-box selection.
 * Changing that flag through the property also makes the owning directory recompute its own state,
 * so selections roll up the directory tree. TypeDirectory pushes states down through SetIsChecked
 * with updateParent false, so that the parent is not recomputed once per member during that push.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Y_Product
{
    /*CREATE TABLE [TurnoverType] (
  [ID] integer PRIMARY KEY NOT NULL,
  [kind] nvarchar(50) NOT NULL,
  [gradeID] integer NOT NULL,
  [dirID] integer NOT NULL
);
     CREATE TABLE [TypeDirectory] (
  [ID] integer PRIMARY KEY NOT NULL,
  [title] nvarchar(50) NOT NULL,
  [parentID] integer NULL
);
     * */
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "TurnoverType")]
    [DataContract(IsReference = true)]
    public class TurnoverType : EntityObject
    {
        // Basic notifying property. Implementation is obvious.

        private bool? _isChecked = false;

        /// <summary>
        /// 转换为CheckBox选择时，自动触发。
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            // The setter also updates the parent directory, when the type is attached to one.
            set { SetIsChecked(value, true); }
        }

        /// <summary>
        /// 手动触发选中
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="updateParent">当前节点父节点发生变化</param>
        public void SetIsChecked(bool? value, bool updateParent)
        {
            // Equal values return at once without notification; this early return is also what
            // ends the upward chain of VerifyCheckedState calls once a level no longer changes.
            if (value == _isChecked)
                return;

            _isChecked = value;

            // The directory recomputes its state from all its members, this one included, so the
            // field must already hold the new value at this point.
            if (updateParent && this.TypeDirectory != null)
                this.TypeDirectory.VerifyCheckedState();
            this.OnPropertyChanged("IsChecked");
        }

        /// <summary>
        /// Builds a new instance with the non-nullable columns filled; it is not added to any
        /// context here, so the caller must add it before saving.
        /// </summary>
        public static TurnoverType CreateTurnoverType(Int32 id, string kind, Int32 gradeID, Int32 dirID)
        {
            // 按照规定，PK要传入默认值。
            TurnoverType turnoverType = new TurnoverType()
            {
                ID = id,
                kind = kind,
                gradeID = gradeID,
                dirID = dirID
            };
            return turnoverType;
        }

        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public Int32 ID
        {
            get { return _ID; }
            set
            {
                // The key setter reports a change only when the value differs, while the other
                // scalar setters below report on every assignment.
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
        public string kind
        {
            get { return _kind; }
            set
            {
                ReportPropertyChanging("kind");
                // The false argument marks the value as non-nullable, so a null string is rejected
                // by SetValidValue instead of being stored.
                _kind = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("kind");
            }
        }
        private string _kind;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public Int32 gradeID
        {
            get { return _gradeID; }
            set
            {
                ReportPropertyChanging("gradeID");
                _gradeID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gradeID");
            }
        }
        private Int32 _gradeID;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public Int32 dirID
        {
            get { return _dirID; }
            set
            {
                ReportPropertyChanging("dirID");
                _dirID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("dirID");
            }
        }
        private Int32 _dirID;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_Grade_TurnoverType", "Grade")]
        public Grade Grade
        {
            get
            {
                // Reads the related Grade through the relationship manager; with lazy loading
                // enabled in Y_Entities, first access on an attached entity can trigger a query.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Grade>("Y_Model.Reference_Grade_TurnoverType", "Grade").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Grade>("Y_Model.Reference_Grade_TurnoverType", "Grade").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Grade> GradeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Grade>("Y_Model.Reference_Grade_TurnoverType", "Grade");
            }
            set
            {
                // A null value is ignored, so this setter cannot detach the Grade; assigning Grade
                // = null removes the link instead.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Grade>("Y_Model.Reference_Grade_TurnoverType", "Grade", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_TurnoverType_Turnover", "Turnover")]
        public EntityCollection<Turnover> Turnovers
        {
            get
            {
                // The relationship and role names here must match the assembly-level
                // EdmRelationship metadata in Y_Entities, or the relationship manager cannot
                // resolve the link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Turnover>("Y_Model.Reference_TurnoverType_Turnover", "Turnover");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Turnover>("Y_Model.Reference_TurnoverType_Turnover", "Turnover", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_TypeDirectory_TurnoverType", "TypeDirectory")]
        public TypeDirectory TypeDirectory
        {
            get
            {
                // This is the parent that SetIsChecked asks to recompute; it is null when the
                // relationship is not set or not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TypeDirectory>("Y_Model.Reference_TypeDirectory_TurnoverType", "TypeDirectory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TypeDirectory>("Y_Model.Reference_TypeDirectory_TurnoverType", "TypeDirectory").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<TypeDirectory> TypeDirectoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TypeDirectory>("Y_Model.Reference_TypeDirectory_TurnoverType", "TypeDirectory");
            }
            set
            {
                // As with GradeReference, a null value is ignored.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TypeDirectory>("Y_Model.Reference_TypeDirectory_TurnoverType", "TypeDirectory", value);
                }
            }
        }

        #endregion
    }
}
