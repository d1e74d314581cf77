/*
 * Checks an account entry value for one field and returns an empty string on success or a message
 * to show. Names must be 1 to 256 characters, gamer handles at most 20, and emails must pass one
 * pattern and four other checks. A non-empty backend error set on the shared instance is returned
 * in place of the local result. For gamer handles that happens only after the length check, and
 * for emails it outranks all local checks. Email checks are skipped when the session's sign-in
 * type is empty or "wechat". The Email, FirstName, LastName and GamerHandle validation rules all
 * call this single instance.
 */
using System;
using IXVEVO.Omen.Features.Services.Login.Management.Properties;
using ProfileResources = IXVEVO.Omen.Features.Services.Profiles.Module.Properties.Resources;
using IXVEVO.UnifiedLogin.Utilities;
using System.Text.RegularExpressions;

namespace IXVEVO.Omen.Features.Services.Login.Management.Utilities
{
    /// <summary>
    /// Enum for differing AccountInfoFields.
    /// </summary>
    public enum AccountInfoFields
    {
        FirstName,
        LastName,
        Email,
        GamerHandle
    }

    /// <summary>
    /// The validator to check account info entry fields
    /// </summary>
    public sealed class AccountInfoValidator
    {
        #region private fields
        private readonly string EmailRegEx = @"^[A-Za-z0-9.$&'+=_-]{1,249}@[A-Za-z0-9-]{1,249}\.[\.A-Za-z0-9]{2,249}$";
        private readonly string TwoPeriodsRegEx = @".*\.\..*";
        /// <summary>
        /// Matches a domain that starts with a hyphen right after "@", as in "a@-x.com".
        /// </summary>
        private readonly string DomainStartsWithHyphenRegex = @"^.*@-.+\..*$";
        /// <summary>
        /// Matches a hyphen right before a dot after "@", as in "a@x-.com".
        /// </summary>
        private readonly string DomainEndsWithHyphenRegex = @"^.*@.+-\..*$";
        /// <summary>
        /// A handle of 21 characters fails, and one of 20 passes.
        /// </summary>
        public readonly int gamerHandlelengthValidMaxLength = 20;
        /// <summary>
        /// Set by callers and never cleared here, so on the shared instance it keeps failing every
        /// gamer handle check until it is reset.
        /// </summary>
        private string _gamerHandleBackendError;
        private string _emailBackendError;
        #endregion

        #region helper properties
        public string GamerHandlerBackendError
        {
            get
            {
                return _gamerHandleBackendError;
            }
            set
            {
                _gamerHandleBackendError = value;
            }
        }
        public string EmailBackendError
        {
            get
            {
                return _emailBackendError;
            }
            set
            {
                _emailBackendError = value;
            }
        }

        #endregion

        /// <summary>
        /// Checks input value for an entry field based on the field to be checked
        /// </summary>
        /// <param name="field">AccountInfoFields enum field</param>
        /// <param name="value">value entered by user in that field</param>
        /// <returns>An empty string if check succeeds or a string message indicating check failed</returns>
        public string CheckFieldsValueIsValid(AccountInfoFields field, string value)
        {
            // Null fails for every field before the switch is reached.
            if (value == null)
            {
                return "InvalidEntry";
            }

            switch (field)
            {
                case AccountInfoFields.GamerHandle:
                    {
                        // The length check runs first, so a handle that is too long shows the
                        // length message instead of any backend error.
                        if (value.Length > gamerHandlelengthValidMaxLength)
                        {
                            return Resources.ErrorMessage_Max_Length;
                        }
                        else if (GamerHandlerBackendError != null && GamerHandlerBackendError.Length > 0)
                        {
                            return GamerHandlerBackendError;
                        }
                        else
                        {
                            return String.Empty;
                        }
                    }
                case AccountInfoFields.FirstName:
                    {
                        // There is no trimming, so a value of only spaces passes. Names pass at 1
                        // to 256 characters and fail at 257.
                        if(value.Length <= 0)
                        {
                            return Resources.FieldRequired;
                        }
                        else if(value.Length > 256)
                        {
                            return ProfileResources.ErrorTextNameTooLong;
                        }
                        else
                        {
                            return String.Empty;
                        }                       

                    }
                case AccountInfoFields.LastName:
                    {
                        if (value.Length <= 0)
                        {
                            return Resources.FieldRequired;
                        }
                        else if (value.Length > 256)
                        {
                            return ProfileResources.ErrorTextNameTooLong;
                        }
                        else
                        {
                            return String.Empty;
                        }
                    }
                case AccountInfoFields.Email:
                    {
                        // Reads the current session access token on every call and derives the
                        // sign-in type from it. The comparison lowercases the type first, so
                        // "WeChat" also skips validation.
                        string signInType = HttpRequestHelper.IdentifyIDP(new AppSettingsHelper().GetSessionTokens().AccessToken);
                        if (string.IsNullOrEmpty(signInType) || signInType.ToLower() == "wechat")
                        {
                            return String.Empty;
                        }
                        bool emailMatch = Regex.IsMatch(value, EmailRegEx);
                        bool noTwoPeriodInARow = !Regex.IsMatch(value, TwoPeriodsRegEx);
                        // Caps the whole address at 254 characters, which is tighter than the
                        // regex's pieces would allow.
                        bool emailAddressLengthIs254OrLess = value.Length <= 254;
                        bool doesNotEndWithHyphen = !Regex.IsMatch(value, DomainEndsWithHyphenRegex);
                        bool doesNotStartWithHyphen = !Regex.IsMatch(value, DomainStartsWithHyphenRegex);

                        // A backend error outranks all five local checks, even when the address is
                        // well formed.
                        if (EmailBackendError != null && EmailBackendError.Length > 0)
                        {
                            return EmailBackendError;
                        }
                        else if (emailMatch && noTwoPeriodInARow && emailAddressLengthIs254OrLess && doesNotEndWithHyphen && doesNotStartWithHyphen)
                        {
                            return string.Empty;
                        }
                        else
                        {
                            return Resources.ErrorMessage_Email;
                        }

                    }
                // Reached only by enum values outside the four named fields.
                default:
                    {
                        Console.WriteLine("Invalid account field selected.");
                        return "InvalidEntry";
                    }
            }

        }

        /// <summary>
        /// Created eagerly and shared, so backend errors set by one caller affect the checks of
        /// every validator using it.
        /// </summary>
        private static readonly AccountInfoValidator instance = new AccountInfoValidator();

        public static AccountInfoValidator Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
