/*
 * Property bags for saved app state, link history entries and named content values. The property
 * names are lower-case and there is no other logic.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using OneApi.Activities.Home;

namespace OneApi.Model
{
    public class AppDataModel
    {
        public String curentLink { get; set; } = "";
        /// <summary>
        /// A new state starts with an empty link and "Post" as its request type.
        /// </summary>
        public String requestType { get; set; } = "Post";

        /// <summary>
        /// The history starts as an empty list rather than null.
        /// </summary>
        public List<HistoryLinks> links { get; set; } = new List<HistoryLinks>();
    }

    public class HistoryLinks
    {
        public int id { get; set; }
        public String link { get; set; } = "";
        public string dateTime { get; set; } = "";
        public String requestType { get; set; } = "";
    }

    class ContentDataModel
    {
        public List<ContentData> contents { get; set; } = new List<ContentData>();
    }
    public class ContentData
    {
        public int id { get; set; }
        /// <summary>
        /// Content entries start enabled unless set otherwise.
        /// </summary>
        public bool enabled { get; set; } = true;
        public String name { get; set; } = "";
        public String value { get; set; } = "";
    }
}
