/*
 * Three exception types that tell apart a missing entitlement, device or download.
 */
#region Using directives

using System;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment
{
    /// <summary>
    /// Each type has only parameterless and message constructors, so none of them can wrap a
    /// causing exception.
    /// </summary>
    [Serializable()]
    public class EntitlementNotFoundException : Exception
    {
        public EntitlementNotFoundException() : base() { }
        public EntitlementNotFoundException(string message) : base(message) { }
    }

    [Serializable()]
    public class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException() : base() { }
        public DeviceNotFoundException(string message) : base(message) { }
    }

    [Serializable()]
    public class DownloadNotFoundException : Exception
    {
        public DownloadNotFoundException() : base() { }
        public DownloadNotFoundException(string message) : base(message) { }
    }
}
