/*
 * Owns the single Entity Framework context over the program's password-protected SQL Server
 * Compact ledger file, together with the lists built from it. Connect must succeed before anything
 * else: it opens the file, creates and seeds a new one if none exists, and caches bindable lists
 * of turnover types and accounts. Sift builds a deferred turnover query from a Sifter, and
 * Statistics walks such a query to fill a Summarizer. Saves go through SaveChanges, which shows
 * errors instead of throwing. SaveAndBackup first pushes the AppSettings values into the context,
 * then saves, then copies the file.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.ComponentModel;
using System.Deployment.Application;
using System.Data.SqlServerCe;
using System.Collections.Generic;

namespace Y_Product
{
    /// <summary>
    /// 数据管理类
    /// 集中管理本程序所用到的数据集合
    /// </summary>
    class DataManager
    {
        /// <summary>
        /// ObjectContext and both cached lists stay null until Connect succeeds.
        /// </summary>
        static readonly DataManager m_singleton = new DataManager();

        Y_Entities m_objectContext;
        IBindingList m_allTurnoverTypes;
        IBindingList m_allAccounts;

        /// <summary>
        /// The DBVersion of a ledger that has the current tables and fixed data.
        /// </summary>
        public const int CurrentDBVersion = 2;

        private DataManager() { }

        public static DataManager GetSingleton()
        {
            return m_singleton;
        }

        #region 公开接口

        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <param name="pwd"> 数据库密码 </param>
        /// <returns> 是否成功连接数据库 </returns>
        public bool Connect(string pwd)
        {
            // Combines the provider, the model's three mapping resources embedded in the assembly,
            // and the store connection string built below.
            EntityConnectionStringBuilder ecsb = new EntityConnectionStringBuilder();
            ecsb.Provider = "System.Data.SqlServerCe.4.0";
            ecsb.Metadata = "res://*/Y_Model.csdl|" +
                            "res://*/Y_Model.ssdl|" +
                            "res://*/Y_Model.msl";
            SqlCeConnectionStringBuilder scsb = new SqlCeConnectionStringBuilder();
            scsb.DataSource = "|DataDirectory|\\我的流水账.sdf";
            // A null password becomes empty. PersistSecurityInfo keeps the password in the
            // connection string after the connection opens.
            scsb.Password = pwd ?? string.Empty;
            scsb.PersistSecurityInfo = true;
            ecsb.ProviderConnectionString = scsb.ToString();

            try
            {
                m_objectContext = new Y_Entities(ecsb.ToString());
                // A missing file is created and seeded before the lists below are loaded, so those
                // queries always find the tables.
                if (!m_objectContext.DatabaseExists())
                {
                    CreateLedger();
                }

                // GetList runs the query and returns a list that views can bind to.
                m_allTurnoverTypes = (IBindingList)((IListSource)(from tt in m_objectContext.TurnoverTypes
                                                                   orderby tt.gradeID, tt.kind
                                                                   select tt)).GetList();

                m_allAccounts = (IBindingList)((IListSource)m_objectContext.Accounts).GetList();

                return true;
            }
            catch (EntityException)
            {
                // Every EntityException lands here and is reported as a wrong password. Any other
                // failure shows its message and stack trace, and both paths return false.
                MessageBox.Show("密码错误！请检查您的密码。", "连接数据库失败", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\n{1}", ex.Message, ex.StackTrace),
                    "连接数据库出错", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return false;
        }

        /// <summary>
        /// Creates the missing ledger file from the model, under the password of the connection,
        /// with the setting rows that AppSettings reads, the grades and a cash account.
        /// </summary>
        private void CreateLedger()
        {
            // Creates the file and its tables from the model. The rows added below are written
            // together by the one SaveChanges at the end.
            m_objectContext.CreateDatabase();

            // Only the version row gets a value here. The other setting rows keep their fields
            // unset, which AppSettings reads as null, or as false for the Booleans.
            IntegerField version = IntegerField.CreateIntegerField((byte)GeneralSetting.DBSetting);
            version.field = CurrentDBVersion;
            m_objectContext.AddToIntegerFields(version);
            m_objectContext.AddToDateTimeFields(DateTimeField.CreateDateTimeField((byte)GeneralSetting.DBSetting));
            m_objectContext.AddToStringFields(StringField.CreateStringField((byte)GeneralSetting.DBSetting));
            m_objectContext.AddToBooleanFields(BooleanField.CreateBooleanField((byte)GeneralSetting.DBSetting));
            m_objectContext.AddToBooleanFields(BooleanField.CreateBooleanField((byte)ConsumptionLineSetting.IsRemind));
            m_objectContext.AddToBooleanFields(BooleanField.CreateBooleanField((byte)ConsumptionLineSetting.IsAlert));
            m_objectContext.AddToBooleanFields(BooleanField.CreateBooleanField((byte)GeneralSetting.IsLoadOnLogon));
            m_objectContext.AddToMoneyFields(MoneyField.CreateMoneyField((byte)ConsumptionLineSetting.Remind));
            m_objectContext.AddToMoneyFields(MoneyField.CreateMoneyField((byte)ConsumptionLineSetting.Alert));

            // IDs 1 to 4 are spending and 5 to 8 income; the first of each is grade 0, the
            // account transfers.
            string[] titles = { "户头转出", "一级支出", "二级支出", "三级支出", "户头转入", "一级收入", "二级收入", "三级收入" };
            // For example, i = 5 gives ID 6, title 一级收入, direction true and 1 as the last
            // argument, while i = 0 gives ID 1, direction false and 0.
            for (int i = 0; i != titles.Length; i++)
            {
                m_objectContext.AddToGrades(Grade.CreateGrade(i + 1, titles[i], i >= 4, (byte)(i % 4)));
            }

            m_objectContext.AddToAccounts(Account.CreateAccount(0, "现金", 0, (byte)AccountType.Cash, true));
            m_objectContext.SaveChanges();
        }

        public bool UpdateDBMetadata()
        {
            try
            {
                // Changes the Turnover remark column to nvarchar(50) directly in the store,
                // outside the model.
                string sqlCommand = "ALTER TABLE Turnover ALTER COLUMN [remark] nvarchar(50)";
                this.m_objectContext.ExecuteStoreCommand(sqlCommand);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "UpdateDBMetadata", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        /// <summary>
        /// Sets grades 1 and 5 back to the transfer titles CreateLedger uses. The changes are only
        /// tracked and reach the file at the next SaveChanges.
        /// </summary>
        public void UpdateDBFixeddata()
        {
            foreach (var gr in Grades)
            {
                if (gr.ID == 1)
                {
                    gr.title = "户头转出";
                }
                else if (gr.ID == 5)
                {
                    gr.title = "户头转入";
                }
            }
        }

        /// <summary>
        /// An explicit path copies and reports success or failure. An empty path falls back to the
        /// saved BackupPath, with no messages, and only if that folder exists. The ledger copied is
        /// the one in DataDirectory, which Connect opens.
        /// </summary>
        public void SaveAndBackup(string backupPath = "")
        {
            AppSettings settings = AppSettings.GetSingleton();
            // Finalized runs before saving so the saved rows hold the current settings, and saving
            // runs before the copy so the copied file holds them. SaveChanges returns normally
            // even when saving fails, so the copy still runs.
            settings.Finalized();
            SaveChanges();
            string sourceDB = DataDirectory + "\\我的流水账.sdf";

            if (backupPath != "")
            {
                try
                {
                    File.Copy(sourceDB, backupPath, true);
                    MessageBox.Show("备份流水账成功！", "备份流水账",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "备份流水账", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if (!string.IsNullOrEmpty(settings.BackupPath))
            {
                // Only the existence of the path's folder is checked, and an exception from this
                // copy is not caught here.
                FileInfo fi = new FileInfo(settings.BackupPath);
                if (fi.Directory.Exists)
                    File.Copy(sourceDB, settings.BackupPath, true);
            }
        }

        #endregion


        #region 属性

        public Y_Entities ObjectContext { get { return m_objectContext; } }

        /// <summary>
        /// The folder that |DataDirectory| names in Connect: the ClickOnce data folder when the
        /// program was installed so, else the program's folder.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                return string.IsNullOrEmpty(folder) ? AppDomain.CurrentDomain.BaseDirectory : folder;
            }
        }

        public IBindingList AllTurnoverTypes { get { return m_allTurnoverTypes; } }

        public IBindingList AllAccounts { get { return m_allAccounts; } }

        public IEnumerable<Grade> Grades { get { return m_objectContext.Grades; } }

        #endregion


        #region 方法

        public IBindingList GetRootDirectories()
        {
            // Root directories are those with no parent; GetList runs the query.
            var rootDirectories = from td in this.m_objectContext.TypeDirectories
                                  where td.parentID == null
                                  select td;

            return (IBindingList)((IListSource)rootDirectories).GetList();
        }

        public IEnumerable<Account> GetEffectiveAccounts()
        {
            // Filters the cached account list in memory. The result is deferred, so it reflects
            // the list at the time it is enumerated.
            var accounts = from account in this.m_allAccounts.Cast<Account>()
                           where account.effective == true
                           select account;

            return accounts;
        }

        public Account GetFirstCashAccount()
        {
            // Returns the first effective cash account in the cached list's order, or null if
            // there is none.
            foreach (Account account in this.m_allAccounts)
            {
                if (account.effective && account.type == (byte)AccountType.Cash)
                {
                    return account;
                }
            }

            return null;
        }

        public IQueryable<Grade> GetGrades(bool isInput_Output)
        {
            // Direction true is the income side and false the spending side, as CreateLedger sets
            // them. The query is returned without being run.
            var grades = from grade in this.m_objectContext.Grades
                         where grade.direction == isInput_Output
                         select grade;

            return grades;
        }

        public int GetTodayTurnoverNum()
        {
            // Tests equality with today's midnight, so a turnover counts only if its stored date
            // equals that exact value.
            return (from to in this.m_objectContext.Turnovers
                    where to.date == DateTime.Today
                    select to).Count();
        }

        #endregion


        #region 模式行为

        public IQueryable<Turnover> Sift(Sifter sifter)
        {
            // Pending edits are saved first because the query reads the store, not unsaved objects
            // in the context.
            this.SaveChanges();
            ObjectQuery<Turnover> turnovers = m_objectContext.Turnovers;
            IQueryable<Turnover> siftedTurnovers = null;

            if (sifter.IsAll)
            {
                siftedTurnovers = from to in turnovers select to;
            }
            else
            {
                // Both date bounds are inclusive. Each later filter narrows this query, and
                // nothing runs until the caller enumerates the result.
                siftedTurnovers = from to in turnovers
                                  where sifter.DateFrom <= to.date && to.date <= sifter.DateTo
                                  select to;

                if (sifter.IsMoney)
                {
                    siftedTurnovers = from to in siftedTurnovers
                                      where sifter.MoneyLow <= to.sumOfMoney &&
                                      to.sumOfMoney <= sifter.MoneyHigh
                                      select to;
                }

                if (sifter.Account != null)
                {
                    // The ID is copied to a local so the query compares against a plain value.
                    int accountID = sifter.Account.ID;
                    siftedTurnovers = from to in siftedTurnovers
                                      where to.accountID == accountID
                                      select to;
                }

                switch (sifter.TypeSelection)
                {
                    case (byte)Sifter.TypeSelect.NoType:
                        // When exactly one of output and input is chosen, turnovers are limited to
                        // spending (direction false) or income (direction true); both or neither
                        // leaves every direction.
                        if (sifter.IsOutput == true && sifter.IsInput == false)
                        {
                            siftedTurnovers = from to in siftedTurnovers
                                              where to.TurnoverType.Grade.direction == false
                                              select to;
                        }
                        else if (sifter.IsInput == true && sifter.IsOutput == false)
                        {
                            siftedTurnovers = from to in siftedTurnovers
                                              where to.TurnoverType.Grade.direction == true
                                              select to;
                        }
                        break;
                    case (byte)Sifter.TypeSelect.Grade:
                        int gradeID = sifter.Grade.ID;
                        siftedTurnovers = from to in siftedTurnovers
                                          where to.TurnoverType.gradeID == gradeID
                                          select to;
                        break;
                    case (byte)Sifter.TypeSelect.SomeType:
                        siftedTurnovers = from to in siftedTurnovers
                                          where sifter.TurnoverTypeIDs.Contains(to.typeID)
                                          select to;
                        break;
                }

                // A null or empty remark adds no filter; otherwise the turnover's remark must
                // contain it.
                if (!string.IsNullOrEmpty(sifter.Remark))
                {
                    siftedTurnovers = from to in siftedTurnovers
                                      where to.remark.Contains(sifter.Remark)
                                      select to;
                }
            }

            // The ID breaks ties between equal dates, so the order is fixed in either direction.
            if (sifter.DescendSort)
            {
                siftedTurnovers = (from to in siftedTurnovers
                                  orderby to.date descending, to.ID descending
                                  select to);
            }
            else
            {
                siftedTurnovers = (from to in siftedTurnovers
                                   orderby to.date, to.ID
                                   select to);
            }

            return siftedTurnovers;
        }

        /// <summary>
        /// Walks the turnovers once to total them and find the extremes, then runs a second Count
        /// query on the same source. The Sifter is used only for the span of an empty result.
        /// </summary>
        public void Statistics(IQueryable<Turnover> turnovers, Sifter sifter, Summarizer summarizer)
        {
            try
            {
                DateTime earliest = DateTime.MaxValue;
                DateTime latest = DateTime.MinValue;
                decimal minMoney = decimal.MaxValue;
                decimal maxMoney = 0;

                summarizer.Reset();

                foreach (Turnover to in turnovers)
                {
                    // Income adds to Sum and spending subtracts, giving a net amount. A turnover
                    // with no type is left out of the sum but still counts for dates and extremes.
                    if (to.TurnoverType != null)
                    {
                        if (to.TurnoverType.Grade.direction)
                        {
                            summarizer.Sum += to.sumOfMoney;
                        }
                        else
                        {
                            summarizer.Sum -= to.sumOfMoney;
                        }
                    }

                    if (to.date < earliest)
                    {
                        earliest = to.date;
                    }
                    if (latest < to.date)
                    {
                        latest = to.date;
                    }
                    // A smaller amount restarts the minimum list and an equal amount joins it, so
                    // every tied turnover is kept.
                    if (to.sumOfMoney < minMoney)
                    {
                        summarizer.MinTurnovers.Clear();
                        summarizer.MinTurnovers.Add(to);
                        minMoney = to.sumOfMoney;
                    }
                    else if (to.sumOfMoney == minMoney)
                    {
                        summarizer.MinTurnovers.Add(to);
                    }

                    // maxMoney starts at 0, so a zero amount joins as a tie and negative amounts
                    // never enter the list. For example, amounts 0, 5, 5 leave the list holding
                    // the two 5s.
                    if (to.sumOfMoney > maxMoney)
                    {
                        summarizer.MaxTurnovers.Clear();
                        summarizer.MaxTurnovers.Add(to);
                        maxMoney = to.sumOfMoney;
                    }
                    else if (to.sumOfMoney == maxMoney)
                    {
                        summarizer.MaxTurnovers.Add(to);
                    }
                }

                summarizer.Num = turnovers.Count();
                if (summarizer.Num != 0)
                {
                    // The span counts days inclusively, so the first to the third of a month gives
                    // 2 + 1 = 3, and TimeSpan.Days drops any part of a day. Average is the net sum
                    // per day over that span.
                    summarizer.Span = latest.Subtract(earliest).Days + 1;
                    summarizer.Average = summarizer.Sum / summarizer.Span;
                }
                else
                {
                    // With no turnovers the span comes from the sifter's date range, and Average
                    // is not set here.
                    summarizer.Span = sifter.DateTo.Subtract(sifter.DateFrom).Days + 1;
                }

                summarizer.MaxIndex = -1;
                summarizer.MinIndex = -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace,
                    "EvteRel.Statistics", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Every failure is shown in a message box and none reaches the caller, so a caller cannot
        /// tell a failed save from a successful one.
        /// </summary>
        public void SaveChanges()
        {
            try
            {
                this.m_objectContext.SaveChanges();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, "保存数据出错", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (UpdateException ex)
            {
                // For an UpdateException the message shown is the inner exception's, which comes
                // from the store.
                MessageBox.Show(ex.InnerException.Message, "保存数据出错",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (SqlCeException ex)
            {
                MessageBox.Show(ex.Message, "保存数据出错", 
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "保存数据出错",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
