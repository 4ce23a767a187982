namespace Y_Product
{
    /// <summary>
    /// Account.type codes: each is the index of its name in the App resource "AccountTypes".
    /// </summary>
    public enum AccountType : byte
    {
        Cash = 0
    }

    /// <summary>
    /// Row IDs of the general settings in the field tables.
    /// </summary>
    public enum GeneralSetting : byte
    {
        DBSetting = 1,
        IsLoadOnLogon = 2
    }

    /// <summary>
    /// Row IDs of the weekly consumption settings: the two flags in BooleanFields, the two lines
    /// in MoneyFields.
    /// </summary>
    public enum ConsumptionLineSetting : byte
    {
        IsRemind = 3,
        IsAlert = 4,
        Remind = 5,
        Alert = 6
    }

    /// <summary>
    /// Grade.grade values. Grade 0 holds the account transfers.
    /// </summary>
    public enum GradeCategory : byte
    {
        Consumption = 1
    }
}
