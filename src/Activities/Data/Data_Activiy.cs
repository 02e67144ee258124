using Android.App;
using Android.Content;
using Android.OS;

namespace OneApi.Activities.Data
{
    [Activity(Theme = "@style/AppTheme_Home", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Data_Activiy : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_data);
        }

        /// <summary>
        /// Home was finished when this screen opened, so the back key rebuilds it from the link and
        /// request kind that this screen got.
        /// </summary>
        public override void OnBackPressed()
        {
            OpenHome(Intent.GetStringExtra("Link"), Intent.GetStringExtra("RequestType"));
        }

        private void OpenHome(string link, string requestType)
        {
            Intent intent = new Intent(this, typeof(Home.Home_Activity));
            intent.PutExtra("Link", link);
            intent.PutExtra("RequestType", requestType);
            StartActivity(intent);
            Finish();
        }
    }
}
