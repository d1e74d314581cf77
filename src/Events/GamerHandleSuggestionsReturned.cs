using IXVEVO.Omen.Core.Common.Events;
using IXVEVO.Omen.Features.Services.Login.Management.ViewModels;

namespace IXVEVO.Omen.Features.Services.Login.Management.Events
{
    /// <summary>
    /// Returns a list of suggestions for a taken gamerhandle. Array will be empty if none are found.
    /// </summary>
    public class GamerHandleSuggestionsReturned : OmenPubSubEventBase<GamerHandleSuggestionsReturned, GamerHandlerSuggestionsResponse>
    {
    }
}
