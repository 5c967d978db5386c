/*
 * Declares the entitlement service's three REST operations, each keyed by a device ID: a GET that
 * lists the device's entitlements, and two POSTs that carry every argument in the query string
 * rather than the body. RequestDownload reports whether the download was new or already requested,
 * and the tests expect UpdateDownloadStatus to return false for an unknown entitlement.
 */
#region Using directives

using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.CDA.Entitlement.Contracts.Models;

#endregion

namespace Torritix.CDA.Entitlement.Contracts
{
	/// <summary>
	/// The entitlement service, under DEEServices/DEE.svc/.
	/// </summary>
	[ServiceContract]
	public interface IDEEExternalServices
	{
		[OperationContract]
		[WebGet(UriTemplate = "GetEntitlements?deviceID={deviceID}", ResponseFormat = WebMessageFormat.Json)]
		List<EntitlementDTO> GetEntitlements(string deviceID);

		[OperationContract]
		[WebInvoke(Method = "POST", UriTemplate = "RequestDownload?deviceID={deviceID}&entitlementID={entitlementID}", ResponseFormat = WebMessageFormat.Json)]
		EnumRequestStatus RequestDownload(string deviceID, int entitlementID);

		[OperationContract]
		[WebInvoke(Method = "POST", UriTemplate = "UpdateDownloadStatus?deviceID={deviceID}&entitlementID={entitlementID}&status={status}", ResponseFormat = WebMessageFormat.Json)]
		bool UpdateDownloadStatus(string deviceID, int entitlementID, EnumDownloadStatus status);
	}
}
