using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility.
    ///
    /// <para>
    /// Defines the visibility level of a particular event.
    /// </para>
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is not visible to client.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is visible to client.
        /// </summary>
        Revealed = 2
    }

    /// <summary>
    /// Interface for events client.
    ///
    /// <para>
    /// Requires the <c>Sharing</c> OAuth scope. Use <see cref="GooglePlayGames.PlayGamesPlatform.AddOauthScope(string)"/> to
    /// include this scope on the login call.
    /// </para>
    ///
    /// <para>
    /// The events service provides a convenient way for games to collect data about player actions
    /// and expose meaningful milestones to players as they take significant actions in game. Moreover,
    /// metrics can be used as unlock criteria within Quests, allowing games to surface an additional
    /// layer of guidance and engagement to players as they use gameplay to make progress on Quests.
    /// </para>
    /// 
    /// <para>
    /// Outside of key metrics collection for purposes such as powering quests, events service does not
    /// currently provide any information to the user. In the future, games will be able to leverage
    /// the events service to collect data for additional purposes, such as powering player scorecards.
    /// </para>
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Register a callback to fetch the specified event.
        /// </summary>
        /// <param name="eventId">Event ID of event to be fetched.</param>
        /// <param name="callback">Callback function (status, event).</param>
        void FetchEvent(DataSource source, String eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Register callback to fetch all events available to this user.
        /// </summary>
        /// <param name="callback">Event list optional.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Increments the specified event by a specified number of steps.
        ///
        /// <p>
        /// Sends a request to make sure the event is incremented correctly. Note that each
        /// event defines its own maximum step gain per hour; calls to this method cannot
        /// cause the event step limit to be exceeded (though they can bring the step count
        /// close to the limit).
        /// </p>
        /// </summary>
        /// <param name="eventId">Event ID of event to be incremented</param>
        /// <param name="stepsToIncrement">An unsigned integer greater than zero representing
        /// the number of steps to increment for the event.</param>
        void IncrementEvent(String eventId, UInt32 stepsToIncrement);
    }
}
