/*
 * Validates a bound gamer handle value by turning it into a string and passing it to the shared
 * AccountInfoValidator's GamerHandle check, where any non-empty message becomes an invalid result
 * carrying that message.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace IXVEVO.Omen.Features.Services.Login.Management.Utilities
{
    /// <summary>
    /// Validator for the Game Handle.
    /// </summary>
    internal class GamerHandleValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue;
            // A BindingExpression arrives when the rule runs after the source is updated, so the
            // source property is read by reflection.
            if (value is BindingExpression binding)
            {
                strValue = binding.ResolvedSource.GetType().GetProperty(binding.ResolvedSourcePropertyName).GetValue(binding.ResolvedSource, null).ToString();
            }
            else
            {
                strValue = value.ToString();
            }
            string result = AccountInfoValidator.Instance.CheckFieldsValueIsValid(AccountInfoFields.GamerHandle, strValue);
            if (result.Length > 0)
            {
                return new ValidationResult(false, result);
            }
            else
            {
                return ValidationResult.ValidResult;
            }
        }
    }
}
