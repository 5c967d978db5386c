/*
 * Declares the one REST operation of the fulfillment service: a GET that returns the downloads
 * pending for a device as a JSON list.
 */
#region Using directives

using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

#endregion

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
	/// <summary>
	/// The digital fulfillment service, under DFEServices/DFE.svc/.
	/// </summary>
	[ServiceContract]
	public interface IDFEExternal
	{
		[OperationContract]
		[WebGet(UriTemplate = "GetPendingDownloads?deviceID={deviceID}", ResponseFormat = WebMessageFormat.Json)]
		List<DigitalDownload> GetPendingDownloads(string deviceID);
	}
}
