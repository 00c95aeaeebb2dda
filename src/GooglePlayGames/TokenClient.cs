/*
 * Declares getters for an email, an access token and an ID token, plus SetRationale; the email is
 * available either as a return value or through a callback.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
    internal interface TokenClient {
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
