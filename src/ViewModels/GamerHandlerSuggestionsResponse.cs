using System.Collections.Generic;

namespace IXVEVO.Omen.Features.Services.Login.Management.ViewModels
{
    /// <summary>
    /// Payload of GamerHandleSuggestionsReturned: the suggested gamer handles, empty when none.
    /// </summary>
    public class GamerHandlerSuggestionsResponse
    {
        public List<string> Suggestions { get; set; } = new List<string>();
    }
}
