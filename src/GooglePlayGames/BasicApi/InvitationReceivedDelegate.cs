using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    //delegate for handling notifications that an invitation was received.
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
