using System;
using System.Collections.Generic;
using Segment.Model;
using Segment.Stats;

namespace Segment
{
    /// <summary>
    ///     Segment analytics client to capture identify analytics<br />
    ///     <see href="https://segment.com/docs/libraries/csharp/" />
    /// </summary>
    public interface IAnalyticsClient : IDisposable
    {
        /// <summary>
        ///     Get statistics
        /// </summary>
        Statistics Statistics { set; get; }

        /// <summary>
        ///     Get project key, aka 'right key'
        /// </summary>
        string WriteKey { get; }

        /// <summary>
        ///     Get client configuration
        /// </summary>
        Config Config { get; }

        /// <summary>
        ///     Notification about error while flushing
        /// </summary>
        event FailedHandler Failed;

        /// <summary>
        ///     Notification about successful flushing
        /// </summary>
        event SucceededHandler Succeeded;

        #region Identify

        /// <summary>
        ///     Call identify to set user traits, such as name, email, company.<br />
        ///     <see href="https://segment.com/docs/libraries/csharp/#identify" />
        /// </summary>
        /// <param name="userId">
        ///     A database ID for the current user that matches with the ID you see in your own database.<br />
        ///     Note: Either <code>userId</code> or <code>anonymousId</code> must be included in the identify call.
        /// </param>
        /// <param name="traits">
        ///     A dictionary of traits you know about the user. Things like email, name, plan, etc.
        /// </param>
        void Identify(string userId, IDictionary<string, object> traits);

        /// <summary>
        ///     Call identify to set user traits, such as name, email, company.<br />
        ///     <see href="https://segment.com/docs/libraries/csharp/#identify" />
        /// </summary>
        /// <param name="userId">
        ///     A database ID for the current user that matches with the ID you see in your own database.<br />
        ///     Note: Either <code>userId</code> or <code>anonymousId</code> must be included in the identify call.
        /// </param>
        /// <param name="traits">
        ///     A dictionary of traits you know about the user. Things like email, name, plan, etc.
        /// </param>
        /// <param name="options">
        ///     A dictionary of options. Note you can only enable or disable integrations that are configured
        ///     in your source settings.
        /// </param>
        void Identify(string userId, IDictionary<string, object> traits, Options options);

        #endregion

        #region Group

        /// <summary>
        ///     Call group to associate a user with a group. <br />
        ///     <see href="https://segment.com/docs/spec/group/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user.<br />
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should always be preferred if available.
        /// </param>
        /// <param name="groupId">
        ///     The ID of the group.
        /// </param>
        void Group(string userId, string groupId, Options options);

        /// <summary>
        ///     Call group to associate a user with a group. <br />
        ///     <see href="https://segment.com/docs/spec/group/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should be always preferred if available.
        /// </param>
        /// <param name="groupId">
        ///     The ID of the group.
        /// </param>
        /// <param name="traits">
        ///     A dictionary of traits you know about the group. Things like: name, description, industry, employees.
        /// </param>
        void Group(string userId, string groupId, IDictionary<string, object> traits);

        /// <summary>
        ///     Call group to associate a user with a group. <br />
        ///     <see href="https://segment.com/docs/spec/group/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should be always preferred if available.
        /// </param>
        /// <param name="groupId">
        ///     The ID of the group.
        /// </param>
        /// <param name="traits">
        ///     A dictionary of traits you know about the group. Things like: name, description, industry, employees.
        /// </param>
        /// <param name="options">
        ///     A dictionary of options. Note you can only enable or disable integrations that are configured
        ///     in your source settings.
        /// </param>
        void Group(string userId, string groupId, IDictionary<string, object> traits, Options options);

        #endregion

        #region Track

        /// <summary>
        ///     Call track whenever a user triggers an event, which you will use later to
        ///     analyze usage.<br />
        ///     <see href="https://segment.com/docs/spec/track/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should be always preferred if available.
        /// </param>
        /// <param name="eventName">
        ///     The event name
        /// </param>
        void Track(string userId, string eventName);

        /// <summary>
        ///     Call track whenever a user triggers an event, which you will use later to
        ///     analyze usage.<br />
        ///     <see href="https://segment.com/docs/spec/track/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should be always preferred if available.
        /// </param>
        /// <param name="eventName">
        ///     The event name
        /// </param>
        /// <param name="properties">
        ///     Additional properties about the event.
        /// </param>
        void Track(string userId, string eventName, IDictionary<string, object> properties);

        /// <summary>
        ///     Call track whenever a user triggers an event, which you will use later to
        ///     analyze usage.<br />
        ///     <see href="https://segment.com/docs/spec/track/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should be always preferred if available.
        /// </param>
        /// <param name="eventName">
        ///     The event name
        /// </param>
        /// <param name="options">
        ///     A dictionary of options. Note you can only enable or disable integrations that are configured
        ///     in your source settings.
        /// </param>
        void Track(string userId, string eventName, Options options);

        /// <summary>
        ///     Call track whenever a user triggers an event, which you will use later to
        ///     analyze usage.<br />
        ///     <see href="https://segment.com/docs/spec/track/" />
        /// </summary>
        /// <param name="userId">
        ///     The ID associated with the user
        ///     If not provided, the SDK will use an <code>anonymousId</code> instead,
        ///     but the <code>userId</code> should be always preferred if available.
        /// </param>
        /// <param name="eventName">
        ///     The event name
        /// </param>
        /// <param name="properties">
        ///     Additional properties about the event.
        /// </param>
        /// <param name="options">
        ///     A dictionary of options. Note you can only enable or disable integrations that are configured
        ///     in your source settings.
        /// </param>
        void Track(string userId, string eventName, IDictionary<string, object> properties, Options options);

        #endregion

        #region Alias

        /// <summary>
        ///     The alias method is used to merge two user identities, effectively connecting two
        ///     sets of user data as one. This is an advanced method, but it is required to manage user
        ///     identities successfully in some of our integrations.<br />
        ///     <see href="https://segment.com/docs/spec/alias/" />
        /// </summary>
        /// <param name="previousId">The previous ID that the user was recognized by. Usually the anonymousId.</param>
        /// <param name="userId">The new user ID you want to associate with the user. Usually the userId.</param>
        void Alias(string previousId, string userId);

        /// <summary>
        ///     The alias method is used to merge two user identities, effectively connecting two
        ///     sets of user data as one. This is an advanced method, but it is required to manage user
        ///     identities successfully in some of our integrations.<br />
        ///     <see href="https://segment.com/docs/spec/alias/" />
        /// </summary>
        /// <param name="previousId">The previous ID that the user was recognized by. Usually the anonymousId.</param>
        /// <param name="userId">The new user ID you want to associate with the user. Usually the userId.</param>
        /// <param name="options">
        ///     A dictionary of options. Note you can only enable or disable integrations that are configured
        ///     in your source settings.
        /// </param>
        void Alias(string previousId, string userId, Options options);

        #endregion

        #region Page

        /// <inheritdoc cref="Page(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Page(string userId, string name);

        /// <inheritdoc cref="Page(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Page(string userId, string name, Options options);

        /// <inheritdoc cref="Page(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Page(string userId, string name, string category);

        /// <inheritdoc cref="Page(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Page(string userId, string name, IDictionary<string, object> properties);

        /// <inheritdoc cref="Page(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Page(string userId, string name, IDictionary<string, object> properties, Options options);

        /// <summary>
        ///     The page method lets you record page views on your website, along with optional extra
        ///     information about the page being viewed. If you're using Segment's client-side analytics.js,
        ///     you can skip this API entirely.
        /// </summary>
        void Page(string userId, string name, string category, IDictionary<string, object> properties, Options options);

        #endregion

        #region Screen

        /// <inheritdoc cref="Screen(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Screen(string userId, string name);

        /// <inheritdoc cref="Screen(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Screen(string userId, string name, Options options);

        /// <inheritdoc cref="Screen(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Screen(string userId, string name, string category);

        /// <inheritdoc cref="Screen(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Screen(string userId, string name, IDictionary<string, object> properties);

        /// <inheritdoc cref="Screen(string,string,string,System.Collections.Generic.IDictionary{string,object},Segment.Model.Options)" />
        void Screen(string userId, string name, IDictionary<string, object> properties, Options options);

        /// <summary>
        ///     The Screen method lets you record when your users see screens inside your mobile apps,
        ///     along with any properties about the screen. Mobile screens are the same as web pages,
        ///     except on mobile.
        /// </summary>
        void Screen(string userId, string name, string category, IDictionary<string, object> properties,
            Options options);

        #endregion

        /// <summary>
        ///     Force flush elements from queue
        /// </summary>
        void Flush();
    }
}
