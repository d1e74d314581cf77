/*
 * Validates a bound first name value by turning it into a string and passing it to the shared
 * AccountInfoValidator's FirstName check, where any non-empty message becomes an invalid result
 * carrying that message.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace IXVEVO.Omen.Features.Services.Login.Management.Utilities
{
    /// <summary>
    /// Validator for the FirstName AccountInfoField.
    /// </summary>
    public class FirstNameValidator : ValidationRule
    {
        public bool ValidationIndexV2 { get; set; }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue;
            // A BindingExpression arrives when the rule runs after the source is updated, so the
            // source property is read by reflection instead of using value directly.
            if (value is BindingExpression binding)
            {
                strValue = binding.ResolvedSource.GetType().GetProperty(binding.ResolvedSourcePropertyName).GetValue(binding.ResolvedSource, null).ToString();
            }
            else
            {
                strValue = value.ToString();
            }
            string result = AccountInfoValidator.Instance.CheckFieldsValueIsValid(AccountInfoFields.FirstName, strValue);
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
