/*
 * Controls a panel (linearLayout1) that slides up inside a dimmed overlay layout. The panel lets
 * the user pick a request type, open web pages or the store page, or call a data screen. The
 * constructor stores the caller's views and callbacks and starts FENTEFEN without awaiting it.
 * FENTEFEN selects Ping, parks the panel at the bottom edge and wires touch handlers on the
 * overlay and on each row. Rows for Ping, Post, Get, Put and Delete go through SetType, which
 * reports the choice through the methodType callback, highlights that row and closes the menu.
 * Dragging or tapping the overlay goes through MainRe_Touch, which moves the panel by hand and
 * then snaps it with OpenMenu or CloseMenu; those two share one animator and the IsOpen flag.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace OneApi.Activities.Home
{
    class Menu_ViewControl
    {
        /// <summary>
        /// Overlay root; every view this class changes is looked up inside it by id, including the
        /// sliding panel linearLayout1 and the option rows.
        /// </summary>
        RelativeLayout mainRe;
        /// <summary>
        /// The slide animation currently running, if any; OpenMenu and CloseMenu each cancel it
        /// before starting their own, so two animators never drive translationY at once.
        /// </summary>
        ObjectAnimator animator;
        /// <summary>
        /// Receives the chosen request type, one of Ping, Post, Get, Put or Delete, each time
        /// SetType matches one of them.
        /// </summary>
        Action<string> methodType;
        /// <summary>
        /// Called when the data row is released; the menu is left as it is.
        /// </summary>
        Action dataActivity;
        /// <summary>
        /// True from OpenMenu until CloseMenu; dragging and tap-to-close act only while it is set,
        /// and CloseMenu's delayed hide checks it.
        /// </summary>
        bool IsOpen;
        float Yposition;
        /// <summary>
        /// Y of the last finger-down in overlay coordinates; Move measures the drag from it and Up
        /// compares against it to tell a tap from a drag.
        /// </summary>
        float LastYPosition;
        /// <summary>
        /// Height given by the caller, used as the bottom edge: the panel is parked there and is
        /// never dragged below it.
        /// </summary>
        float deviceHieght;
        /// <summary>
        /// Used only to start the store activity from the rate row.
        /// </summary>
        Context context;
        public Menu_ViewControl(RelativeLayout relativeLayout, float DeviceHieght, Action<string> _methodType,
            Action _dataActivity, Context _context)
        {
            mainRe = relativeLayout;
            dataActivity = _dataActivity;
            deviceHieght = DeviceHieght;
            methodType = _methodType;
            context = _context;
            // Not awaited, so the touch handlers are attached only after the 10 ms wait inside
            // FENTEFEN, after the constructor has returned.
            FENTEFEN();
        }
        async Task FENTEFEN()
        {
            // Runs before any handler is attached: it reports Ping through methodType, highlights
            // the Ping row and starts CloseMenu, which hides the overlay about 200 ms later.
            SetType("Ping");
            // Height is read only after this wait; a view that has not been laid out yet reports
            // 0.
            await Task.Delay(10);
            Yposition = deviceHieght - mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height;
            // Dims the overlay with black at alpha 180 out of 255.
            mainRe.SetBackgroundColor(Color.Argb(180, 0, 0, 0));
            // Parks the panel with its top edge at deviceHieght, below the visible area until
            // OpenMenu slides it up.
            mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).SetY(deviceHieght);
            // Overlay-wide drag and tap handling; see MainRe_Touch.
            mainRe.Touch += MainRe_Touch;
            // Each row handler darkens its row on Down and clears it on Up before acting; other
            // actions such as Move or Cancel leave the color unchanged.
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPrivacy).Touch += async (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        // Opens in the system-preferred browser with a white toolbar and the page
                        // title shown; the await means the handler resumes only after the call
                        // returns.
                        await Browser.OpenAsync(new System.Uri("https://fentefen.example/en/android/oneapi/privacy-policy"), new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = System.Drawing.Color.White
                        });
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDeveloped).Touch += async (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        // Same browser options as the privacy row, pointing at a different page.
                        await Browser.OpenAsync(new System.Uri("https://fentefen.example/en"), new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = System.Drawing.Color.White
                        });
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutRate).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        // This opens the app's page through the store's market scheme. Without a
                        // store app to handle it, the store's web page opens instead.
                        var uri = Android.Net.Uri.Parse("market://details?id=" + "com.fentefen.oneapi");
                        var myAppLinkToMarket = new Intent(Intent.ActionView, uri);
                        // Only ActivityNotFoundException, which StartActivity throws when no app
                        // handles the market scheme, leads to the web address; other exceptions
                        // propagate out of the handler.
                        try
                        {
                            context.StartActivity(myAppLinkToMarket);
                        }
                        catch (ActivityNotFoundException)
                        {
                            context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + "com.fentefen.oneapi")));
                        }
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutData).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        // Hands control to the caller; unlike the request-type rows, this does not
                        // call SetType or close the menu.
                        dataActivity();
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPing).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        // SetType runs after the clear above, so this row ends up with the
                        // selected gray rather than transparent; the four rows below follow the
                        // same order.
                        SetType("Ping");
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPost).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        SetType("Post");
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutGet).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        SetType("Get");
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDelete).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        SetType("Delete");
                        break;
                }
            };
            mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPut).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        SetType("Put");
                        break;
                }
            };
        }

        private void MainRe_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    {
                        // Recorded on every press, whether or not the menu is open; Up later
                        // compares against it to spot a tap.
                        LastYPosition = e.Event.GetY();
                        break;
                    }
                case MotionEventActions.Move:
                    if (IsOpen)
                    {
                        // Positive when the finger has moved up. Example: Down at 500 and Move at
                        // 700 give f = -200, so with deviceHieght 2000 and Height 800 the panel
                        // moves to 2000 - 800 + 200 = 1400, which is 200 below its open spot.
                        var f = (LastYPosition - e.Event.GetY());
                        System.Console.WriteLine(f);
                        // A drag longer than the panel height in either direction is ignored, and
                        // the panel stays where the last accepted move put it.
                        if (f >= (-mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height)
                            && f <= mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height)
                        {
                            mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1)
                                .SetY(deviceHieght - mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height - f);
                        }
                        // These two clamps keep Y between the fully open spot (deviceHieght -
                        // Height) and the bottom edge (deviceHieght). The panel can never be
                        // dragged above its open position or below the bottom edge.
                        if (mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY()
                            < deviceHieght - mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height)
                        {
                            mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1)
                                .SetY(deviceHieght - mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height);
                        }
                        if (mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY()
                            > deviceHieght)
                        {
                            mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1)
                                .SetY(deviceHieght);
                        }
                    }
                    break;
                case MotionEventActions.Up:
                    {
                        // An unchanged finger Y on an open menu counts as a tap and closes it; the
                        // test is exact float equality, so any vertical movement at all is treated
                        // as a drag.
                        if (LastYPosition == e.Event.GetY() && IsOpen)
                        {
                            CloseMenu();
                            return;
                        }
                        // This is the snap rule after a drag, with 520 as the split point measured
                        // up from the bottom edge. With deviceHieght 2000 and Height 800, Y in
                        // [1200, 1480) reopens the panel and Y in [1480, 2000] closes it.
                        if (mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY() >=
                            deviceHieght - mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).Height
                            && mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY() < deviceHieght - 520)
                        {
                            Yposition = mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY();
                            // OpenMenu animates translationY back to 0 from wherever the drag left
                            // the panel.
                            OpenMenu();
                        }
                        else
                        if (mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY() <= deviceHieght
                            && mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1).GetY() >= deviceHieght - 520)
                        {
                            // When Height is below 520 the open range above is empty, so any
                            // release from deviceHieght - 520 to deviceHieght closes the menu; a Y
                            // outside both ranges leaves the panel where it is.
                            CloseMenu();
                        }
                        break;
                    }
            }
        }

        async Task CloseMenu()
        {
            // Cleared before the animation starts, so drag handling stops at once.
            IsOpen = false;
            // Stops an opening slide partway so it cannot finish after this close has started.
            animator?.Cancel();
            // The closed position is a fixed 820 below the panel's laid-out position and does not
            // depend on Height.
            animator = ObjectAnimator.OfFloat(mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1), "translationY", 820);
            animator.SetDuration(250);
            animator.Start();
            // The wait is shorter than the 250 ms animation, so the overlay is hidden slightly
            // before the slide finishes, unless the menu was opened again meanwhile.
            await Task.Delay(200);
            if (!IsOpen)
                mainRe.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Only the exact, case-sensitive strings Ping, Post, Get, Put and Delete match; any other
        /// value does nothing, with no callback, no highlight and no close.
        /// </summary>
        public void SetType(string requestType)
        {
            switch (requestType)
            {
                case "Post":
                    {
                        // The callback runs before any color changes and before the close begins;
                        // each branch below follows the same order for its own row.
                        methodType("Post");
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPost).SetBackgroundColor(Color.Rgb(232, 227, 227));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPing).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutGet).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPut).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDelete).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        // Not awaited; the overlay hides about 200 ms later unless OpenMenu runs
                        // first.
                        CloseMenu();
                        break;
                    }
                case "Get":
                    {
                        methodType("Get");
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutGet).SetBackgroundColor(Color.Rgb(232, 227, 227));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPing).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPost).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPut).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDelete).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        CloseMenu();
                        break;
                    }
                case "Put":
                    {
                        methodType("Put");
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPut).SetBackgroundColor(Color.Rgb(232, 227, 227));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPing).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPost).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutGet).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDelete).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        CloseMenu();
                        break;
                    }
                case "Delete":
                    {
                        methodType("Delete");
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDelete).SetBackgroundColor(Color.Rgb(232, 227, 227));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPing).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPost).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPut).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutGet).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        CloseMenu();
                        break;
                    }
                case "Ping":
                    {
                        // FENTEFEN also takes this path at start-up, so Ping is the initial
                        // selection.
                        methodType("Ping");
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPing).SetBackgroundColor(Color.Rgb(232, 227, 227));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutGet).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPost).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutPut).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        mainRe.FindViewById<LinearLayout>(Resource.Id.layoutDelete).SetBackgroundColor(Color.Rgb(255, 255, 255));
                        CloseMenu();
                        break;
                    }
            }
        }
        /// <summary>
        /// Open Menu
        /// </summary>
        public void OpenMenu()
        {
            // Made visible before the slide starts, which undoes the Gone set by CloseMenu.
            mainRe.Visibility = ViewStates.Visible;
            animator?.Cancel();
            // translationY 0 is the panel's laid-out position; a drag may have left the panel
            // anywhere between there and the bottom edge.
            animator = ObjectAnimator.OfFloat(mainRe.FindViewById<LinearLayout>(Resource.Id.linearLayout1), "translationY", 0);
            animator.SetDuration(250);
            animator.Start();
            // Set synchronously, so a CloseMenu still in its 200 ms wait sees the menu open again
            // and leaves the overlay visible.
            IsOpen = true;
        }
    }
}
