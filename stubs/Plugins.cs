// Stand-ins, with no members, for the Google Mobile Ads and Play Games plugin types that the
// interfaces in src/ name.
namespace GoogleMobileAds.Api
{
    public class AdSize { }
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
}

namespace GooglePlayGames.BasicApi
{
    public class CommonStatusCodes { }
    public class ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
