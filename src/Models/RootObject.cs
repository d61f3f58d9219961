/*
 * Plain shapes for a category with its channel list and for a single channel, using lowercase
 * property names. The outer class only groups the two nested types.
 */
using System.Collections.Generic;
using Xamarin.Forms.Internals;

namespace App2.Models
{
    public class RootObject
    {

        [Preserve(AllMembers = true)]
        public class ApiCategory
        {
            public string id { get; set; }
            public string name { get; set; }
            /// <summary>
            /// Each category owns its channels as a nested list, so one object tree holds a whole
            /// category.
            /// </summary>
            public List<ApiChannel> channel { get; set; }
        }
        [Preserve(AllMembers = true)]
        public class ApiChannel
        {
            public string id { get; set; }
            public string image { get; set; }
            public string category { get; set; }
            public string name { get; set; }
            public string url { get; set; }
        }
    }
}
