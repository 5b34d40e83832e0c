// Stand-in for the Prime31 Facebook plugin (Facebook, FacebookCombo, FacebookAndroid, FacebookManager):
// no Facebook here, so there is never a session: logins, share dialogs and Graph requests report "not available".
using System;
using System.Collections.Generic;

namespace Prime31
{
    public enum FacebookSessionDefaultAudience
    {
        None,
        OnlyMe,
        Friends,
        Everyone,
    }

    public class FacebookFriend
    {
        public string id;
        public string name;
    }

    public class FacebookResultsPaging
    {
        public string next;
    }

    public class FacebookFriendsResult
    {
        public List<FacebookFriend> data = new List<FacebookFriend>();
        public FacebookResultsPaging paging;
    }

    public class FacebookMeResult
    {
        public string id;
        public string name;
    }

    public class FacebookManager : AbstractManager
    {
        public static event Action sessionOpenedEvent;
        public static event Action preLoginSucceededEvent;
        public static event Action<P31Error> loginFailedEvent;
        public static event Action<string> shareDialogSucceededEvent;
        public static event Action<P31Error> shareDialogFailedEvent;

        internal const string NotAvailable = "Facebook is not available";

        internal static void RaiseLoginFailed()
        {
            if (loginFailedEvent != null)
                loginFailedEvent(new P31Error(NotAvailable));
        }

        internal static void RaiseShareDialogFailed()
        {
            if (shareDialogFailedEvent != null)
                shareDialogFailedEvent(new P31Error(NotAvailable));
        }
    }

    /// <summary>Graph requests; each completes at once with the "not available" error.</summary>
    public class Facebook
    {
        static readonly Facebook s_instance = new Facebook();

        public static Facebook instance { get { return s_instance; } }

        /// <summary>
        /// Each Graph request here calls its handler at once, before returning, with the error text
        /// and a null result, where the plugin answers after a network round trip.
        /// </summary>
        public void getMe(Action<string, FacebookMeResult> completionHandler)
        {
            completionHandler(FacebookManager.NotAvailable, null);
        }

        public void getFriends(Action<string, FacebookFriendsResult> completionHandler)
        {
            completionHandler(FacebookManager.NotAvailable, null);
        }

        public void getSessionPermissionsOnServer(Action<string, List<string>> completionHandler)
        {
            completionHandler(FacebookManager.NotAvailable, null);
        }

        public void postImage(byte[] image, string message, Action<string, object> completionHandler)
        {
            completionHandler(FacebookManager.NotAvailable, null);
        }
    }

    public class FacebookCombo
    {
        public static void init()
        {
        }

        /// <summary>Empty: there is never a session.</summary>
        public static string getAccessToken()
        {
            return string.Empty;
        }

        /// <summary>
        /// In this stub loginFailedEvent is raised at once, before the call returns; the plugin
        /// opens a login flow and answers later.
        /// </summary>
        public static void loginWithReadPermissions(string[] permissions)
        {
            FacebookManager.RaiseLoginFailed();
        }

        public static void logout()
        {
        }

        public static void showFacebookShareDialog(Dictionary<string, object> parameters)
        {
            FacebookManager.RaiseShareDialogFailed();
        }

        /// <summary>
        /// App events are dropped in this stub instead of being sent.
        /// </summary>
        public static void logEvent(string eventName)
        {
        }

        public static void logEvent(string eventName, Dictionary<string, object> parameters)
        {
        }
    }

    public class FacebookAndroid
    {
        public static void setDefaultAudience(FacebookSessionDefaultAudience audience)
        {
        }

        public static void loginWithPublishPermissions(string[] permissions)
        {
            FacebookManager.RaiseLoginFailed();
        }

        public static void logPurchaseEvent(double amount, string currency)
        {
        }
    }
}
