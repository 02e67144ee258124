using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;

namespace OneApi.Activities.Home
{
    /// <summary>
    /// This class drives the home view inside the given layout: the link field, the request kind
    /// shown, and the row that opens the menu.
    /// </summary>
    class Home_ViewControl
    {
        LinearLayout mainLi;
        Action openMenu;
        /// <summary>
        /// The request kind last chosen in the menu.
        /// </summary>
        public string method;

        public Home_ViewControl(LinearLayout linearLayout, Action _openMenu)
        {
            mainLi = linearLayout;
            openMenu = _openMenu;
            // Down darkens the row as press feedback, and Up clears the tint and opens the menu.
            mainLi.FindViewById<LinearLayout>(Resource.Id.Home_View_Menu).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        openMenu();
                        break;
                }
            };
        }

        public void SetMethodType(string type)
        {
            method = type;
            mainLi.FindViewById<TextView>(Resource.Id.Home_View_Method).Text = type;
        }

        public void SetCurentLink(string link)
        {
            mainLi.FindViewById<EditText>(Resource.Id.Home_View_Link).Text = link;
        }

        public string GetCurentLink()
        {
            return mainLi.FindViewById<EditText>(Resource.Id.Home_View_Link).Text;
        }
    }
}
