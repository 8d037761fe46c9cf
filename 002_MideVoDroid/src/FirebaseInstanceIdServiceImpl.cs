/*
 * Android service bound to the Firebase instance-id refresh event; it publishes each new non-null
 * token through the Forms MessagingCenter as the sender of a "RefreshedToken" message.
 */
using Android.App;
using Android.Gms.Tasks;
using Firebase.Iid;
using Android.Util;
using Xamarin.Forms;
using Android.Widget;
using Prism.Services;

namespace MideVo.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseInstanceIdServiceImpl : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            if (refreshedToken != null)
            { 
                MessagingCenter.Send<string>(refreshedToken, "RefreshedToken");
            }
        }
    }
}
