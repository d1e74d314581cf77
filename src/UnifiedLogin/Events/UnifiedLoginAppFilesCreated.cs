using Prism.Events;

namespace IXVEVO.UnifiedLogin.Events
{
    /// <summary>
    /// Published once the launch-time sign-in setup has written the shared settings.
    /// </summary>
    public class UnifiedLoginAppFilesCreated : PubSubEvent
    {
    }
}
