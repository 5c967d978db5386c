#region Using directives

using System.ServiceModel;
using System.ServiceModel.Web;

#endregion

namespace Torritix.CDA.ClientServices.Contracts
{
	public enum WorkPendingEnum
	{
		NoWork,
		WorkPending
	}

	/// <summary>
	/// The client support service, under ClientServices/Client.svc/.
	/// </summary>
	[ServiceContract]
	public interface IClientSupport
	{
		/// <summary>
		/// Returns the configuration for the key as AppConfig XML, or an empty string.
		/// </summary>
		[OperationContract]
		[WebGet(UriTemplate = "GetRegionalConfig?key={key}", ResponseFormat = WebMessageFormat.Json)]
		string GetRegionalConfig(string key);

		[OperationContract]
		[WebGet(UriTemplate = "GetHasWork?serviceTag={serviceTag}", ResponseFormat = WebMessageFormat.Json)]
		WorkPendingEnum GetHasWork(string serviceTag);
	}
}
