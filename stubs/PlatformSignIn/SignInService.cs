// Stand-in for the platform sign-in service behind SDKManager: there is no account server here, so
// every sign-in succeeds at once with a local guest account.
using System;

namespace PlatformSignIn
{
    public static class SignInService
    {
        public static int LoginCount { get; private set; }

        /// <summary>Signs in and reports the result and the account id to the caller.</summary>
        public static void Login(Action<bool, string> onResult)
        {
            LoginCount++;
            onResult(true, "guest-" + Environment.UserName);
        }
    }
}
