using Prism.Events;

namespace IXVEVO.Omen.Features.Services.Login.Management.Events
{
    /// <summary>
    /// Used to update the submenu when logging out/in.
    /// </summary>
    public class AccountManagementSubMenuChanged : PubSubEvent
    {
    }
}
