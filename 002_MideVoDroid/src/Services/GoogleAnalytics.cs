/*
 * Forwards analytics calls from shared code to Firebase Analytics. GoogleAnalyticsSingleton is a
 * process-wide holder whose Analytics and Activity properties must be assigned before
 * GoogleAnalytics is used. LogEvent copies string and int parameters into a Bundle and logs it
 * under the event name. Screen reports a screen name against the stored activity.
 */
using MideVo.Utilities;
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MideVo.Droid.Services
{
    // アクティビティを取得し所有
    public class GoogleAnalyticsSingleton
    {
        public FirebaseAnalytics Analytics { get; set; }
        public Android.App.Activity Activity { get; set; }

        /// <summary>
        /// Created once when the type is first used; the private constructor prevents any other
        /// instance.
        /// </summary>
        public static GoogleAnalyticsSingleton GetInstance { get; } = new GoogleAnalyticsSingleton();
        private GoogleAnalyticsSingleton() { }


    }
    public class GoogleAnalytics : IGoogleAnalytics
    {
        public void LogEvent(string eventName, Dictionary<string, Object> eventParams)
        {
            //LogEvent – This allows you to log a variety of useful events in your app that will show up on the Firebase dashboard
            if (eventName == null || eventParams == null)
            {
                return;
            }

            // Analytics must already be assigned, or the LogEvent call at the end throws
            // NullReferenceException.
            FirebaseAnalytics fireInstance = GoogleAnalyticsSingleton.GetInstance.Analytics;
            Android.OS.Bundle bundle = new Android.OS.Bundle();
            foreach (KeyValuePair<string, Object> pair in eventParams)
            {
                // Only values whose exact type is string or int are copied. A long, double or bool
                // is silently dropped, and a null value throws at GetType.
                if (pair.Value.GetType() == typeof(string)) 
                {
                    bundle.PutString(pair.Key, (string)pair.Value);
                }
                if (pair.Value.GetType() == typeof(int))
                {
                    bundle.PutInt(pair.Key, (int)pair.Value);
                }
            }
            fireInstance.LogEvent(eventName, bundle);
        }

        public void Screen(string screenName)
        {
            if (screenName == null)
            {
                return;
            }

            FirebaseAnalytics fireInstance = GoogleAnalyticsSingleton.GetInstance.Analytics;
            Android.App.Activity activity = GoogleAnalyticsSingleton.GetInstance.Activity;
            // Passing null for the class override leaves the screen class to Firebase's default.
            fireInstance.SetCurrentScreen(activity, screenName, null);
        }
    }
}
