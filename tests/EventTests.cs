/*
 * Publishes a GamerHandleSuggestionsReturned payload through a Prism EventAggregator and checks
 * that a subscriber receives its suggestion list unchanged.
 */
using System.Collections.Generic;
using IXVEVO.Omen.Features.Services.Login.Management.Events;
using IXVEVO.Omen.Features.Services.Login.Management.ViewModels;
using Prism.Events;
using Xunit;

namespace Tests
{
    public class EventTests
    {
        [Fact]
        public void GamerHandleSuggestionsReachTheSubscriber()
        {
            EventAggregator eventAggregator = new EventAggregator();
            // Stays null unless the handler runs, so the assertion also fails if the publish never
            // reaches it.
            List<string> received = null;
            eventAggregator.GetEvent<GamerHandleSuggestionsReturned>().Subscribe(response => received = response.Suggestions);

            // The collection initializer calls Add on the list Suggestions already holds, so a new
            // response must start with a non-null list.
            eventAggregator.GetEvent<GamerHandleSuggestionsReturned>().Publish(new GamerHandlerSuggestionsResponse { Suggestions = { "Ace1", "Ace2" } });

            Assert.Equal(new[] { "Ace1", "Ace2" }, received);
        }
    }
}
