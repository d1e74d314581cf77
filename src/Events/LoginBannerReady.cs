using Prism.Events;

namespace IXVEVO.Omen.Features.Services.Login.Management.Events
{
	/// <summary>
	/// Login Events - User login information specific events
	/// </summary>
	public class LoginBannerReady : PubSubEvent
	{
	}
}
