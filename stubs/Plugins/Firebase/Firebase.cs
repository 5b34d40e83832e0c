// Stand-in for the Firebase Unity SDK (Firebase, Firebase.Analytics, Firebase.Messaging): no Google services here,
// so the dependency check answers unavailable, analytics calls are dropped and no message or token ever arrives.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther,
    }

    public class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.UnavailableOther;
        }

        /// <summary>Nothing can be fixed here: the task completes and the status stays unavailable.</summary>
        public static Task FixDependenciesAsync()
        {
            return Task.CompletedTask;
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class FirebaseAnalytics
    {
        // Names of the standard analytics events and parameters.
        public const string EventSignUp = "sign_up";
        public const string EventLogin = "login";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterSignUpMethod = "method";
        public const string ParameterContentType = "content_type";
        public const string ParameterItemId = "item_id";

        /// <summary>
        /// Ignored in this stub; in the real SDK this turns analytics collection on or off for the
        /// app.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
        }

        public static void LogEvent(string name)
        {
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; set; }
        public string From { get; set; }
        public Uri Link { get; set; }
        public IDictionary<string, string> Data { get; set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message)
        {
            Message = message;
        }

        public FirebaseMessage Message { get; private set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; private set; }
    }

    /// <summary>No messaging service here: the events never fire.</summary>
    public class FirebaseMessaging
    {
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;

        /// <summary>
        /// Does nothing in this stub, so no topic is registered; the real SDK subscribes the app to
        /// the topic so that messages sent to it can arrive.
        /// </summary>
        public static void Subscribe(string topic)
        {
        }
    }
}
