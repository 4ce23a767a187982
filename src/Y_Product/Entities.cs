/*
 * Entity Framework entity classes mapped to the Y_Model model. They cover an account with its
 * turnovers, a grade with its turnover types, a turnover linked to an account and a turnover type,
 * and single-value field tables keyed by ID. Each scalar setter wraps its store in
 * ReportPropertyChanging and ReportPropertyChanged, so the owning ObjectContext's change tracker
 * and any bound view see the edit. Navigation properties keep no fields of their own; they read
 * and write through the RelationshipManager by relationship and role name, and these names must
 * match the model. The static Create methods fill the non-nullable properties of a new, detached
 * instance.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Y_Product {
    /// <summary>
    /// IsReference on the data contract keeps object identity when serializing, so the cycle
    /// between an account and its turnovers is written as references and does not recurse.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "Account")]
    public class Account : EntityObject {
        private int _ID;
        private string _name;
        private string _number;
        private decimal _balance;
        private byte _type;
        private string _remark;
        private bool _effective;

        /// <summary>
        /// Only the non-nullable members are set here; number and remark stay null, and turnovers
        /// are related separately through Turnovers.
        /// </summary>
        public static Account CreateAccount(int id, string name, decimal balance, byte type, bool effective) {
            return new Account {
                ID = id,
                name = name,
                balance = balance,
                type = type,
                effective = effective
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                // Change events fire only for a different key, so assigning the current key raises
                // nothing. The non-key setters report even when the value is unchanged.
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string name {
            get {
                return _name;
            }
            set {
                ReportPropertyChanging("name");
                // The false argument makes SetValidValue reject null, so the non-nullable column
                // is enforced when the property is set, before any save.
                _name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("name");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string number {
            get {
                return _number;
            }
            set {
                ReportPropertyChanging("number");
                // Passing true lets null through, matching IsNullable on the attribute, so an
                // account may have no number.
                _number = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("number");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal balance {
            get {
                return _balance;
            }
            set {
                ReportPropertyChanging("balance");
                // The value-type overload returns its argument as given; the call keeps every
                // setter in the same shape.
                _balance = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("balance");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public byte type {
            get {
                return _type;
            }
            set {
                ReportPropertyChanging("type");
                _type = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("type");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string remark {
            get {
                return _remark;
            }
            set {
                ReportPropertyChanging("remark");
                _remark = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("remark");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool effective {
            get {
                return _effective;
            }
            set {
                ReportPropertyChanging("effective");
                // CboAccountSelector chooses between its effective and ineffective templates from
                // this flag.
                _effective = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("effective");
            }
        }
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the navigation collection out of XML and SOAP
        /// serialization. DataMember still includes it in data-contract serialization.
        /// </summary>
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_Account_Turnover", "Turnover")]
        [DataMember]
        [SoapIgnore]
        [XmlIgnore]
        public EntityCollection<Turnover> Turnovers {
            get {
                // Returns the collection that the relationship manager tracks for the Turnover end
                // of Reference_Account_Turnover. Related turnovers appear in it only once they are
                // loaded or attached.
                return ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedCollection<Turnover>("Y_Model.Reference_Account_Turnover", "Turnover");
            }
            set {
                // A null assignment is ignored. A non-null collection, such as one produced by
                // deserialization, becomes this account's related collection through
                // InitializeRelatedCollection.
                if ( value != null ) {
                    ( (IEntityWithRelationships)this ).RelationshipManager.InitializeRelatedCollection<Turnover>("Y_Model.Reference_Account_Turnover", "Turnover", value);
                }
            }
        }
    }
    /// <summary>
    /// The field entities all share one shape: an int key and a single nullable value named field.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "BooleanField")]
    [DataContract(IsReference = true)]
    public class BooleanField : EntityObject {
        private int _ID;
        private bool? _field;

        /// <summary>
        /// Only the key is set; field stays null until it is assigned.
        /// </summary>
        public static BooleanField CreateBooleanField(int id) {
            return new BooleanField {
                ID = id
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public bool? @field {
            get {
                return _field;
            }
            set {
                // Unlike ID, this setter raises both events on every assignment, even of the same
                // value.
                ReportPropertyChanging("field");
                _field = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("field");
            }
        }
    }
    /// <summary>
    /// ByteField, DateTimeField, IntegerField, MoneyField and StringField repeat BooleanField's
    /// pattern and differ only in the type of field.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "ByteField")]
    [DataContract(IsReference = true)]
    public class ByteField : EntityObject {
        private int _ID;
        private byte? _field;

        public static ByteField CreateByteField(int id) {
            return new ByteField {
                ID = id
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public byte? @field {
            get {
                return _field;
            }
            set {
                ReportPropertyChanging("field");
                _field = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("field");
            }
        }
    }
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "DateTimeField")]
    [DataContract(IsReference = true)]
    public class DateTimeField : EntityObject {
        private int _ID;
        private DateTime? _field;

        public static DateTimeField CreateDateTimeField(int id) {
            return new DateTimeField {
                ID = id
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? @field {
            get {
                return _field;
            }
            set {
                ReportPropertyChanging("field");
                _field = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("field");
            }
        }
    }
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "Grade")]
    public class Grade : EntityObject {
        private int _ID;
        private string _title;
        private bool _direction;
        private byte _grade;

        /// <summary>
        /// All four scalars are non-nullable, so each one is set. The TurnoverTypes collection is
        /// left to the relationship manager.
        /// </summary>
        public static Grade CreateGrade(int id, string title, bool direction, byte grade1) {
            return new Grade {
                ID = id,
                title = title,
                direction = direction,
                grade = grade1
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string title {
            get {
                return _title;
            }
            set {
                ReportPropertyChanging("title");
                // As with the account name, false makes a null title fail when it is set.
                _title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("title");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool direction {
            get {
                return _direction;
            }
            set {
                ReportPropertyChanging("direction");
                _direction = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("direction");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public byte grade {
            get {
                return _grade;
            }
            set {
                ReportPropertyChanging("grade");
                _grade = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("grade");
            }
        }
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_Grade_TurnoverType", "TurnoverType")]
        [XmlIgnore]
        [DataMember]
        public EntityCollection<TurnoverType> TurnoverTypes {
            get {
                // Reads the turnover types through Reference_Grade_TurnoverType.
                // TurnoverTypeTemplateSelector goes the other way, from a turnover type to its
                // Grade.
                return ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedCollection<TurnoverType>("Y_Model.Reference_Grade_TurnoverType", "TurnoverType");
            }
            set {
                // As with Turnovers on Account, null is ignored and a supplied collection is
                // installed as the related one.
                if ( value != null ) {
                    ( (IEntityWithRelationships)this ).RelationshipManager.InitializeRelatedCollection<TurnoverType>("Y_Model.Reference_Grade_TurnoverType", "TurnoverType", value);
                }
            }
        }
    }
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "IntegerField")]
    [DataContract(IsReference = true)]
    public class IntegerField : EntityObject {
        private int _ID;
        private int? _field;

        public static IntegerField CreateIntegerField(int id) {
            return new IntegerField {
                ID = id
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public int? @field {
            get {
                return _field;
            }
            set {
                ReportPropertyChanging("field");
                _field = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("field");
            }
        }
    }
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "MoneyField")]
    public class MoneyField : EntityObject {
        private int _ID;
        private decimal? _field;

        public static MoneyField CreateMoneyField(int id) {
            return new MoneyField {
                ID = id
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? @field {
            get {
                return _field;
            }
            set {
                ReportPropertyChanging("field");
                _field = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("field");
            }
        }
    }
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "StringField")]
    [DataContract(IsReference = true)]
    public class StringField : EntityObject {
        private int _ID;
        private string _field;

        public static StringField CreateStringField(int id) {
            return new StringField {
                ID = id
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string @field {
            get {
                return _field;
            }
            set {
                ReportPropertyChanging("field");
                // true accepts null here, unlike the name and title setters, so a StringField row
                // may hold no text.
                _field = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("field");
            }
        }
    }
    /// <summary>
    /// A turnover refers to its account and its type twice: as the scalar ids accountID and typeID,
    /// and as the Account and TurnoverType navigation references.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "Y_Model", Name = "Turnover")]
    [DataContract(IsReference = true)]
    public class Turnover : EntityObject {
        private int _ID;
        private DateTime _date;
        private decimal _sumOfMoney;
        private string _remark;
        private int _accountID;
        private int _typeID;

        /// <summary>
        /// Sets the foreign-key ids directly rather than the navigation references; remark is
        /// optional and stays null.
        /// </summary>
        public static Turnover CreateTurnover(int id, DateTime date, decimal sumOfMoney, int accountID, int typeID) {
            return new Turnover {
                ID = id,
                date = date,
                sumOfMoney = sumOfMoney,
                accountID = accountID,
                typeID = typeID
            };
        }
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ID {
            get {
                return _ID;
            }
            set {
                if ( _ID != value ) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime date {
            get {
                return _date;
            }
            set {
                ReportPropertyChanging("date");
                _date = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("date");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal sumOfMoney {
            get {
                return _sumOfMoney;
            }
            set {
                ReportPropertyChanging("sumOfMoney");
                _sumOfMoney = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sumOfMoney");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string remark {
            get {
                return _remark;
            }
            set {
                ReportPropertyChanging("remark");
                _remark = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("remark");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int accountID {
            get {
                return _accountID;
            }
            set {
                ReportPropertyChanging("accountID");
                _accountID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("accountID");
            }
        }
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int typeID {
            get {
                return _typeID;
            }
            set {
                ReportPropertyChanging("typeID");
                _typeID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("typeID");
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_Account_Turnover", "Account")]
        public Account Account {
            get {
                // Returns the Value of the Account reference, which is null while the account is
                // neither loaded nor attached. Setting it relates this turnover to the given
                // account through the same reference.
                return ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedReference<Account>("Y_Model.Reference_Account_Turnover", "Account").Value;
            }
            set {
                ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedReference<Account>("Y_Model.Reference_Account_Turnover", "Account").Value = value;
            }
        }
        /// <summary>
        /// Hidden from property browsers. It exposes the EntityReference object itself, whose Load
        /// method can fetch the account explicitly.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Account> AccountReference {
            get {
                return ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedReference<Account>("Y_Model.Reference_Account_Turnover", "Account");
            }
            set {
                // A null assignment is ignored; a non-null reference, such as one from
                // deserialization, is installed for the Account end.
                if ( value != null ) {
                    ( (IEntityWithRelationships)this ).RelationshipManager.InitializeRelatedReference<Account>("Y_Model.Reference_Account_Turnover", "Account", value);
                }
            }
        }
        [DataMember]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("Y_Model", "Reference_TurnoverType_Turnover", "TurnoverType")]
        [XmlIgnore]
        public TurnoverType TurnoverType {
            get {
                // Uses the same pattern as Account, over Reference_TurnoverType_Turnover, to give
                // this turnover's type.
                return ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedReference<TurnoverType>("Y_Model.Reference_TurnoverType_Turnover", "TurnoverType").Value;
            }
            set {
                ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedReference<TurnoverType>("Y_Model.Reference_TurnoverType_Turnover", "TurnoverType").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember]
        public EntityReference<TurnoverType> TurnoverTypeReference {
            get {
                return ( (IEntityWithRelationships)this ).RelationshipManager.GetRelatedReference<TurnoverType>("Y_Model.Reference_TurnoverType_Turnover", "TurnoverType");
            }
            set {
                // As with AccountReference, only a non-null reference is installed.
                if ( value != null ) {
                    ( (IEntityWithRelationships)this ).RelationshipManager.InitializeRelatedReference<TurnoverType>("Y_Model.Reference_TurnoverType_Turnover", "TurnoverType", value);
                }
            }
        }
    }
}
