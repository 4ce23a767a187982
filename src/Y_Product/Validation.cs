/*
 * WPF validation rules for input forms: a positive money amount, a new account name that is
 * non-empty, short and unused, and date and money ranges checked across a whole binding group.
 * Each rule returns the first failure it meets, with a message for the user. It returns a valid
 * result only when every check passes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Y_Product {
    public class SumOfMoneyRule : ValidationRule {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            decimal sumOfMoney = 0;
            try {
                // An empty string skips parsing and leaves 0, which then fails the positive check.
                // Text that does not parse fails with the invalid-content message.
                if ( ( (string)value ).Length > 0 ) {
                    // The Currency style allows a currency symbol, group separators and a sign in
                    // the binding's culture, so "-3" parses and then fails as not positive.
                    sumOfMoney = Decimal.Parse((string)value, NumberStyles.Currency, cultureInfo);
                }
            } catch {
                return new ValidationResult(false, "金额内容无效");
            }

            if ( sumOfMoney <= 0 ) {
                return new ValidationResult(false, "金额必须为正数");
            }
            return new ValidationResult(true, null);
        }
    }
    public class AccountNameRule : ValidationRule {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            string accountName = (string)value;
            if ( string.IsNullOrEmpty(accountName) ) {
                return new ValidationResult(false, "名称不能为空");
            }
            if ( accountName.Length > 20 ) {
                return new ValidationResult(false, "名称长度不能超过20个字符");
            }
            // Compares the name exactly and case-sensitively with the name of every account read
            // from the shared DataManager context. Any match is rejected.
            foreach ( Account account in DataManager.GetSingleton().ObjectContext.Accounts ) {
                if ( string.Equals(account.name, accountName) ) {
                    return new ValidationResult(false, "不能使用重名账户");
                }
            }
            return new ValidationResult(true, null);
        }
    }
    public class SifterRule : ValidationRule {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            // Runs on a BindingGroup whose first item must be a Sifter. GetValue returns the
            // values the group's bindings propose, not yet written to the Sifter.
            BindingGroup bindingGroup = (BindingGroup)value;
            Sifter sifter = (Sifter)( bindingGroup.Items[0] );
            DateTime dateFrom = (DateTime)bindingGroup.GetValue(sifter, "DateFrom");
            DateTime dateTo = (DateTime)bindingGroup.GetValue(sifter, "DateTo");
            decimal moneyLow = new decimal(0);
            decimal moneyHigh = new decimal(0);
            if ( DateTime.Compare(dateFrom, dateTo) > 0 ) {
                return new ValidationResult(false, "起始日期不可晚于终止日期");
            }
            // The money bounds are turned into text and parsed with the fixed zh-CN culture, not
            // the cultureInfo argument.
            if ( !( Decimal.TryParse(bindingGroup.GetValue(sifter, "MoneyLow").ToString(),
                NumberStyles.Currency, new CultureInfo("zh-CN"), out moneyLow) ) ) {
                return new ValidationResult(false, "金额下限无效");
            }
            if ( !( Decimal.TryParse(bindingGroup.GetValue(sifter, "MoneyHigh").ToString(),
                NumberStyles.Currency, new CultureInfo("zh-CN"), out moneyHigh) ) ) {
                return new ValidationResult(false, "金额上限无效");
            }
            if ( moneyLow < 0 ) {
                return new ValidationResult(false, "金额下限不可小于0");
            }
            if ( moneyHigh < 0 ) {
                return new ValidationResult(false, "金额上限不可小于0");
            }
            // Equal bounds pass. Low 100 with high 50 fails here, once both have been shown to be
            // non-negative.
            if ( moneyLow > moneyHigh ) {
                return new ValidationResult(false, "金额下限不可高于金额上限");
            }
            return new ValidationResult(true, null);
        }
    }
    public class SurveyRule : ValidationRule {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            BindingGroup bindingGroup = ( value as BindingGroup );
            DateFromTo dft = ( bindingGroup.Items[0] as DateFromTo );
            DateTime dateFrom = (DateTime)bindingGroup.GetValue(dft, "DateFrom");
            DateTime dateTo = (DateTime)bindingGroup.GetValue(dft, "DateTo");
            // Equal dates pass, so a single-day range is allowed.
            if ( dateFrom > dateTo ) {
                return new ValidationResult(false, "起始日期不可晚于终止日期");
            }
            return ValidationResult.ValidResult;
        }
    }
}
