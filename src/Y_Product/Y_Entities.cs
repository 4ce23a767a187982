using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;
using System.Xml.Serialization;

[assembly: EdmSchemaAttribute()]
#region EDM Relationship Metadata

[assembly: EdmRelationshipAttribute("Y_Model", "Reference_Account_Turnover", "Account", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Y_Product.Account), "Turnover", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Y_Product.Turnover), true)]
[assembly: EdmRelationshipAttribute("Y_Model", "Reference_Grade_TurnoverType", "Grade", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Y_Product.Grade), "TurnoverType", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Y_Product.TurnoverType), true)]
[assembly: EdmRelationshipAttribute("Y_Model", "Reference_TurnoverType_Turnover", "TurnoverType", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Y_Product.TurnoverType), "Turnover", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Y_Product.Turnover), true)]
[assembly: EdmRelationshipAttribute("Y_Model", "Reference_TypeDirectory_TurnoverType", "TypeDirectory", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Y_Product.TypeDirectory), "TurnoverType", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Y_Product.TurnoverType), true)]
[assembly: EdmRelationshipAttribute("Y_Model", "Reference_Self", "TypeDirectory", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Y_Product.TypeDirectory), "TypeDirectory1", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Y_Product.TypeDirectory), true)]

#endregion

namespace Y_Product
{
    #region Contexts

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class Y_Entities : ObjectContext
    {
        #region Constructors

        /// <summary>
        /// Initializes a new Y_Entities object using the connection string found in the 'Y_Entities' section of the application configuration file.
        /// </summary>
        public Y_Entities()
            : base("name=Y_Entities", "Y_Entities")
        {
            // Lazy loading is on in every constructor so navigation properties such as Grade,
            // Parent and Children load on first access; the tick tree and Survey depend on that.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new Y_Entities object.
        /// </summary>
        public Y_Entities(string connectionString)
            : base(connectionString, "Y_Entities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new Y_Entities object.
        /// </summary>
        public Y_Entities(EntityConnection connection)
            : base(connection, "Y_Entities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Account> Accounts
        {
            get
            {
                // Each set is created on first use and then reused for the context's life.
                if ((this._Accounts == null))
                {
                    this._Accounts = base.CreateObjectSet<Account>("Accounts");
                }
                return this._Accounts;
            }
        }
        private ObjectSet<Account> _Accounts;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ByteField> ByteFields
        {
            get
            {
                if ((this._ByteFields == null))
                {
                    this._ByteFields = base.CreateObjectSet<ByteField>("ByteFields");
                }
                return this._ByteFields;
            }
        }
        private ObjectSet<ByteField> _ByteFields;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DateTimeField> DateTimeFields
        {
            get
            {
                if ((this._DateTimeFields == null))
                {
                    this._DateTimeFields = base.CreateObjectSet<DateTimeField>("DateTimeFields");
                }
                return this._DateTimeFields;
            }
        }
        private ObjectSet<DateTimeField> _DateTimeFields;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Grade> Grades
        {
            get
            {
                if ((this._Grades == null))
                {
                    this._Grades = base.CreateObjectSet<Grade>("Grades");
                }
                return this._Grades;
            }
        }
        private ObjectSet<Grade> _Grades;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<IntegerField> IntegerFields
        {
            get
            {
                if ((this._IntegerFields == null))
                {
                    this._IntegerFields = base.CreateObjectSet<IntegerField>("IntegerFields");
                }
                return this._IntegerFields;
            }
        }
        private ObjectSet<IntegerField> _IntegerFields;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<MoneyField> MoneyFields
        {
            get
            {
                if ((this._MoneyFields == null))
                {
                    this._MoneyFields = base.CreateObjectSet<MoneyField>("MoneyFields");
                }
                return this._MoneyFields;
            }
        }
        private ObjectSet<MoneyField> _MoneyFields;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<StringField> StringFields
        {
            get
            {
                if ((this._StringFields == null))
                {
                    this._StringFields = base.CreateObjectSet<StringField>("StringFields");
                }
                return this._StringFields;
            }
        }
        private ObjectSet<StringField> _StringFields;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Turnover> Turnovers
        {
            get
            {
                if ((this._Turnovers == null))
                {
                    // Survey composes its query on this set once, so it must be the same instance
                    // for the lifetime of the context.
                    this._Turnovers = base.CreateObjectSet<Turnover>("Turnovers");
                }
                return this._Turnovers;
            }
        }
        private ObjectSet<Turnover> _Turnovers;
        
                /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<TurnoverType> TurnoverTypes
        {
            get
            {
                if ((this._TurnoverTypes == null))
                {
                    this._TurnoverTypes = base.CreateObjectSet<TurnoverType>("TurnoverTypes");
                }
                return this._TurnoverTypes;
            }
        }
        private ObjectSet<TurnoverType> _TurnoverTypes;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<TypeDirectory> TypeDirectories
        {
            get
            {
                if ((this._TypeDirectories == null))
                {
                    this._TypeDirectories = base.CreateObjectSet<TypeDirectory>("TypeDirectories");
                }
                return this._TypeDirectories;
            }
        }
        private ObjectSet<TypeDirectory> _TypeDirectories;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<BooleanField> BooleanFields
        {
            get
            {
                if ((this._BooleanFields == null))
                {
                    this._BooleanFields = base.CreateObjectSet<BooleanField>("BooleanFields");
                }
                return this._BooleanFields;
            }
        }
        private ObjectSet<BooleanField> _BooleanFields;

        #endregion
        #region AddTo Methods

        /// <summary>
        /// Deprecated Method for adding a new object to the Accounts EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAccounts(Account account)
        {
            // Adds in the Added state; nothing reaches the database until SaveChanges.
            base.AddObject("Accounts", account);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ByteFields EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToByteFields(ByteField byteField)
        {
            base.AddObject("ByteFields", byteField);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the DateTimeFields EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDateTimeFields(DateTimeField dateTimeField)
        {
            base.AddObject("DateTimeFields", dateTimeField);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Grades EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToGrades(Grade grade)
        {
            base.AddObject("Grades", grade);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the IntegerFields EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToIntegerFields(IntegerField integerField)
        {
            base.AddObject("IntegerFields", integerField);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the MoneyFields EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToMoneyFields(MoneyField moneyField)
        {
            base.AddObject("MoneyFields", moneyField);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the StringFields EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStringFields(StringField stringField)
        {
            base.AddObject("StringFields", stringField);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Turnovers EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToTurnovers(Turnover turnover)
        {
            base.AddObject("Turnovers", turnover);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the TurnoverTypes EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToTurnoverTypes(TurnoverType turnoverType)
        {
            base.AddObject("TurnoverTypes", turnoverType);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the TypeDirectories EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToTypeDirectories(TypeDirectory typeDirectory)
        {
            base.AddObject("TypeDirectories", typeDirectory);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the BooleanFields EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBooleanFields(BooleanField booleanField)
        {
            base.AddObject("BooleanFields", booleanField);
        }

        #endregion
    }

    #endregion
}
