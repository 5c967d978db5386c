#region Using directives

using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

#endregion

namespace Torritix.CDA.ClientServices.Contracts
{
	/// <summary>
	/// The logging service, under ClientServices/Client.svc/Logging/; the log is the request body.
	/// </summary>
	[ServiceContract]
	public interface ILoggingService
	{
		[OperationContract]
		[WebInvoke(Method = "POST", UriTemplate = "", ResponseFormat = WebMessageFormat.Json)]
		void SendLog(Stream log);
	}
}
