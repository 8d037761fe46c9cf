/*
 * Holds one tracking event: the screen, the event action with an optional value and key-value map,
 * and an optional article class.
 */
using System.Collections.Generic;
using FenmeTra;

namespace MideVo.Utilities
{
    public class TrackingInfo
    {
        public ScreenType? ScreenType { get; set; }
        public string ScreenName { get; set; }
        public TrackingEventAction EventAction { get; set; }
        public string EventValue { get; set; }
        public IDictionary<string, string> EventMap { get; set; }
        public BlogArticleClass? BlogArticleClass { get; set; }

        public TrackingInfo()
        {
        }

        /// <summary>
        /// Defaults to a ScreenView action with no value or map; BlogArticleClass is left null by
        /// both constructors and is set through its property.
        /// </summary>
        public TrackingInfo(ScreenType? screenType, string screenName, TrackingEventAction eventAction = TrackingEventAction.ScreenView, string eventValue = null, IDictionary<string, string> eventMap = null)
        {
            ScreenType = screenType;
            ScreenName = screenName;
            EventAction = eventAction;
            EventValue = eventValue;
            EventMap = eventMap;
        }
    }
}
