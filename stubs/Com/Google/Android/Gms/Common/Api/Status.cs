// Stand-in for the Play services Status type (Com.Google.Android.Gms.Common.Api), which can't be had
// here: only the type that Result.getStatus() returns.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
