/*
 * WPF template selectors that pick a DataTemplate for each item from a boolean on the bound
 * entity. For an account the flag is effective; for a grade it is direction, read directly or
 * through a turnover type. Each template is a property set where the selector is declared, and an
 * item of any other type gets null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Y_Product {
    public class CboAccountSelector : DataTemplateSelector {
        public DataTemplate EffectiveTemplate {
            get;
            set;
        }
        public DataTemplate IneffectiveTemplate {
            get;
            set;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            Account account = item as Account;
            if ( account != null ) {
                if ( account.effective ) {
                    return EffectiveTemplate;
                } else {
                    return IneffectiveTemplate;
                }
            }
            // Returning null lets WPF fall back to its default presentation for the item.
            return null;
        }
    }
    public class TurnoverTypeTemplateSelector : DataTemplateSelector {
        public DataTemplate OutputTemplate {
            get;
            set;
        }
        public DataTemplate InputTemplate {
            get;
            set;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            TurnoverType turnoverType = item as TurnoverType;
            if ( turnoverType != null ) {
                // Reads direction through the related Grade, so a turnover type's Grade must be
                // available when templates are chosen.
                if ( turnoverType.Grade.direction ) {
                    return InputTemplate;
                } else {
                    return OutputTemplate;
                }
            }
            return null;
        }
    }
    public class GradeTemplateSelector : DataTemplateSelector {
        public DataTemplate OutputTemplate {
            get;
            set;
        }
        public DataTemplate InputTemplate {
            get;
            set;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            Grade grade = item as Grade;
            if ( grade != null ) {
                // true picks InputTemplate and false picks OutputTemplate, the same mapping
                // TurnoverTypeTemplateSelector uses.
                if ( grade.direction ) {
                    return InputTemplate;
                } else {
                    return OutputTemplate;
                }
            }
            return null;
        }
    }
}
