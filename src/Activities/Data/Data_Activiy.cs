using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using OneApi.Model;
using System;
using System.IO;

namespace OneApi.Activities.Data
{
    /// <summary>
    /// The saved-data screen: it saves the link and request kind that it got, lists the saved
    /// ones, and brings one back to home.
    /// </summary>
    [Activity(Theme = "@style/AppTheme_Home", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Data_Activiy : Activity
    {
        AppDataModel appData;
        string dataPath;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_data);
            // The app's own files folder; a first start has no file yet and begins empty.
            dataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "AppData.json");
            appData = File.Exists(dataPath) ? JsonConvert.DeserializeObject<AppDataModel>(File.ReadAllText(dataPath)) : new AppDataModel();
            foreach (var entry in appData.links)
            {
                AddRow(entry);
            }
            FindViewById<LinearLayout>(Resource.Id.Data_View_Save).Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as LinearLayout).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        Save(Intent.GetStringExtra("Link"), Intent.GetStringExtra("RequestType"));
                        break;
                }
            };
        }

        private void Save(string link, string requestType)
        {
            // An empty link is not worth keeping.
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            var entry = new HistoryLinks { id = appData.links.Count + 1, link = link, dateTime = DateTime.Now.ToString("g"), requestType = requestType };
            appData.links.Add(entry);
            appData.curentLink = link;
            appData.requestType = requestType;
            File.WriteAllText(dataPath, JsonConvert.SerializeObject(appData));
            AddRow(entry);
        }

        /// <summary>
        /// A saved entry's row: Down darkens it, and Up clears the tint and brings the entry back
        /// to home.
        /// </summary>
        private void AddRow(HistoryLinks entry)
        {
            var row = new TextView(this) { Text = entry.requestType + " " + entry.link + " " + entry.dateTime };
            row.Touch += (o, s) =>
            {
                switch (s.Event.Action)
                {
                    case MotionEventActions.Down:
                        (o as TextView).SetBackgroundColor(Color.Argb(100, 0, 0, 0));
                        break;
                    case MotionEventActions.Up:
                        (o as TextView).SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                        OpenHome(entry.link, entry.requestType);
                        break;
                }
            };
            FindViewById<LinearLayout>(Resource.Id.Data_View_List).AddView(row);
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
