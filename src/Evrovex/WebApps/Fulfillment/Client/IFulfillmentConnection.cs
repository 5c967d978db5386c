#region Using directives

using System.Collections.Generic;
using System.IO;
using Torritix.CDA.DigitalFulfillment.Contracts;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.CDA.Entitlement.Contracts.Models;
using Torritix.CDA.ClientServices.Contracts;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment.Client
{
    /// <summary>
    /// Operations a device client needs; CreateConnection may return a substituted implementation
    /// instead of the web service one.
    /// </summary>
    public interface IFulfillmentConnection
    {
        /// <summary>
        /// Returns a list of Entitlements
        /// </summary>
        /// <returns></returns>
        List<EntitlementDTO> GetEntitlements();

        /// <summary>
        /// Requests the download of an entitlement.
        /// Throws exceptions in the case of entitlementNotFound, deviceNotFound, or other errors.
        /// </summary>
        /// <param name="entitlementID">ID of an EntitlementDTO, usually from GetEntitlements()</param>
        /// <returns></returns>
        EnumRequestStatus RequestDownload(int entitlementID);

        /// <summary>
        /// Updates the download status
        /// </summary>
        /// <param name="entitlementID"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        bool UpdateDownloadStatus(int entitlementID, EnumDownloadStatus status);

        /// <summary>
        /// Returns a list of downloads
        /// </summary>
        /// <returns></returns>
        List<DigitalDownload> GetPendingDownloads();

        /// <summary>
        /// Sends a log to the server
        /// </summary>
        /// <param name="log">Opened stream</param>
        void SendLog(Stream log);

        /// <summary>
        /// May return null when the service sends back no configuration.
        /// </summary>
        AppConfig GetAppConfig();

        /// <summary>
        /// The shown implementation sends an empty device tag for this call.
        /// </summary>
        WorkPendingEnum GetHasWork();
    }
}
