using System.Collections.Generic;

namespace FenmeTra
{
    /// <summary>
    /// Envelope of a tracking post: the device and app fields, then the events (CLorlezoTrackingParam).
    /// Lower-case names are the wire keys.
    /// </summary>
    public class CLorlezoTrackingPostParam
    {
        public string appId { get; set; }

        public string accountId { get; set; }

        public string uuId { get; set; }

        public string lang { get; set; }

        public string appVersion { get; set; }

        public string os { get; set; }

        public string osVersion { get; set; }

        public string model { get; set; }

        public string display { get; set; }

        public List<string> dataViewIds { get; set; }

        public List<CLorlezoTrackingParam> trackings { get; set; }
    }
}
