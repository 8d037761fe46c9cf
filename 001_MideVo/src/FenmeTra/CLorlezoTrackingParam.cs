/*
 * Holds one tracking event as strings: when it happened, the screen, the logged-in user, boot
 * type, category, action and value, plus an open string map for any extra fields.
 */
using System.Collections.Generic;

namespace FenmeTra
{
    public class CLorlezoTrackingParam
    {
        public string internalType {get;set;}

        public string eventDateTime {get;set;}

        public string screenName {get;set;}

        public string loginUserId {get;set;}

        public string bootType {get;set;}

        public string eventCategory {get;set;}

        public string eventActionName {get;set;}

        public string eventValue {get;set;}

        public IDictionary<string, string> eventMap {get;set;}

    }
}
