/*
 * Checks AccountInfoValidator.CheckFieldsValueIsValid against each field's rules, against the
 * cases where email is skipped, and against backend errors that override rule results. The
 * validator is the shared Instance, so the backend errors it holds are reset after every test. The
 * store is cleared before each test. A session is set by storing an access token whose idp claim
 * names the sign-in type.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using IXVEVO.Omen.Core.Utilities;
using IXVEVO.Omen.Features.Services.Login.Management.Utilities;
using Xunit;

namespace Tests
{
    public class AccountInfoValidatorTests : IDisposable
    {
        private const string InvalidEmail = "Enter a valid email address";
        private readonly AccountInfoValidator _validator = AccountInfoValidator.Instance;

        public AccountInfoValidatorTests()
        {
            // xUnit builds a new instance of this class for each test, so this runs before every
            // test.
            TestSupport.ClearStore();
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test; without these resets, backend errors set in one
            // test would stay on the singleton for the next.
            _validator.GamerHandlerBackendError = null;
            _validator.EmailBackendError = null;
        }

        public static IEnumerable<object[]> Rules => new[]
        {
            new object[] { AccountInfoFields.FirstName, "", "This is a required field." },
            new object[] { AccountInfoFields.FirstName, new string('a', 256), "" },
            new object[] { AccountInfoFields.FirstName, new string('a', 257), "Maximum 256 characters" },
            new object[] { AccountInfoFields.LastName, "", "This is a required field." },
            new object[] { AccountInfoFields.LastName, new string('a', 256), "" },
            new object[] { AccountInfoFields.LastName, new string('a', 257), "Maximum 256 characters" },
            new object[] { AccountInfoFields.GamerHandle, new string('a', 20), "" },
            new object[] { AccountInfoFields.GamerHandle, new string('a', 21), "Maximum 20 characters" },
            new object[] { AccountInfoFields.GamerHandle, null, "InvalidEntry" },
            new object[] { AccountInfoFields.Email, "a.b@x-y.com", "" },
            new object[] { AccountInfoFields.Email, "a.b@com", InvalidEmail },
            new object[] { AccountInfoFields.Email, "a..b@x.com", InvalidEmail },
            new object[] { AccountInfoFields.Email, "a@-x.com", InvalidEmail },
            new object[] { AccountInfoFields.Email, "a@x-.com", InvalidEmail },
            new object[] { AccountInfoFields.Email, new string('a', 249) + "@x.com", InvalidEmail },
        };

        [Theory]
        [MemberData(nameof(Rules))]
        public void EachFieldFollowsItsRules(AccountInfoFields field, string value, string expected)
        {
            StoreSession("hpid");

            Assert.Equal(expected, _validator.CheckFieldsValueIsValid(field, value));
        }

        [Theory]
        [InlineData("WeChat")]
        [InlineData(null)]
        public void EmailIsNotCheckedForWeChatOrWithoutASession(string signInType)
        {
            // The null case stores nothing, so the test runs with no session in the cleared store.
            if (signInType != null)
            {
                StoreSession(signInType);
            }
            _validator.EmailBackendError = "Email in use";

            Assert.Equal("", _validator.CheckFieldsValueIsValid(AccountInfoFields.Email, "not an address"));
        }

        [Fact]
        public void BackendErrorsComeFirstUntilCleared()
        {
            StoreSession("hpid");
            _validator.GamerHandlerBackendError = "Gamer Handle in use";
            _validator.EmailBackendError = "Email in use";

            Assert.Equal("Gamer Handle in use", _validator.CheckFieldsValueIsValid(AccountInfoFields.GamerHandle, "Ace"));
            // An over-length handle still gets the length message, so that rule outranks the
            // backend error.
            Assert.Equal("Maximum 20 characters", _validator.CheckFieldsValueIsValid(AccountInfoFields.GamerHandle, new string('a', 21)));
            Assert.Equal("Email in use", _validator.CheckFieldsValueIsValid(AccountInfoFields.Email, "a.b@x-y.com"));

            _validator.GamerHandlerBackendError = null;
            // Null and empty both count as cleared.
            _validator.EmailBackendError = "";

            Assert.Equal("", _validator.CheckFieldsValueIsValid(AccountInfoFields.GamerHandle, "Ace"));
            Assert.Equal("", _validator.CheckFieldsValueIsValid(AccountInfoFields.Email, "a.b@x-y.com"));
        }

        /// <summary>
        /// Stores a session token with the given sign-in type, as sign-in does.
        /// </summary>
        private static void StoreSession(string signInType)
        {
            // The token carries only an idp claim, which is the claim IdentifyIDP reads the
            // sign-in type from.
            new OCCAuthProvider(TestSupport.Jwt(new JwtPayload { { "idp", signInType } }), "refresh");
        }
    }
}
