using Prism.Events;

namespace IXVEVO.Omen.Features.Services.Login.Management.Events
{
    /// <summary>
    /// Account related events - Manage the IXVEVO ID Event
    /// </summary>
    public class AccountIdentityProviderChanged : PubSubEvent<string>
    {
    }
}
