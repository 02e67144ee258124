/*
 * Portrait-only screen that builds the home view control and a menu control, and passes callbacks
 * between them so the menu can open and report back. Optional "Link" and "RequestType" intent
 * extras seed both controls. Opening the data screen forwards the current link and method as the
 * same extras, then finishes this activity.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using OneApi.Model;
using Android.Content;

namespace OneApi.Activities.Home
{
    [Activity(Theme = "@style/AppTheme_Home" ,ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Home_Activity : Activity
    {
        Menu_ViewControl menu;
        Home_ViewControl home;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_home);
            AttachViews();
        }

        private void AttachViews()
        {
            home = new Home_ViewControl(FindViewById<LinearLayout>(Resource.Id.Home_Activity_Home_View),OpenMenu);
            var displaySize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            
            // The display height is cast to float for the menu, and home.SetMethodType is handed
            // over so menu selections reach the home control.
            menu = new Menu_ViewControl(FindViewById<RelativeLayout>(Resource.Id.Home_View_Menu_View),(float)displaySize.Height, home.SetMethodType,OpenDataActivity, this);

            // Each extra is applied only when present, so a plain launch keeps the controls'
            // defaults.
            if(Intent.GetStringExtra("Link") != null)
            {
                home.SetCurentLink(Intent.GetStringExtra("Link"));
            }
            if(Intent.GetStringExtra("RequestType") != null)
            {
                menu.SetType(Intent.GetStringExtra("RequestType"));
            }
          
        }

        private void OpenMenu()
        {
            menu.OpenMenu();
        }

        private void OpenDataActivity()
        {
            Intent intent = new Intent(this, typeof(Data.Data_Activiy));
            intent.PutExtra("Link",home.GetCurentLink());
            intent.PutExtra("RequestType", home.method);
            StartActivity(intent);
            // Finish removes this screen from the back stack after handing off.
            Finish();
        }
    }
}
