using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events {
    /// <summary>
    ///   Client interface for the EventsClient class.
    /// </summary>
    public interface IEventsClient {
        /// <summary>
        ///   Retrieves a list of all the events.
        /// </summary>
        /// <param name="source">How the operation should retrieve data.</param>
        /// <param name="callback">The callback for results.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        ///   Retrieves the specified event.
        /// </summary>
        /// <param name="source">How the operation should retrieve data.</param>
        /// <param name="eventId">The event ID.</param>
        /// <param name="callback">Communication point for client and service</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event.
        /// </summary>
        /// <param name="eventId">The ID of the event.</param>
        /// <param name="stepsToIncrement">The amount to increment the event.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
