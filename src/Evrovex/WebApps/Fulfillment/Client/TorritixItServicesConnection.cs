#region Using directives

using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.IO;

using log4net;

using Torritix.CDA.Entitlement.Contracts;
using Torritix.CDA.Entitlement.Contracts.Models;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.CDA.DigitalFulfillment.Contracts;
using Torritix.CDA.ClientServices.Contracts;
using Torritix.Evrovex.Core;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment.Client
{
	/// <summary>
	/// Wraps the four service channels and passes the device ID to each call; every call casts its
	/// channel to IContextChannel, so the channels must come from a WCF channel factory.
	/// </summary>
	public class TorritixItServicesConnection : IFulfillmentConnection
	{
		private static readonly ILog Log = Logging.GetWinServiceLogger();

		private readonly string _deviceID;

		public TorritixItServicesConnection(string deviceID)
		{
			_deviceID = deviceID;
		}

		public IDEEExternalServices EntitlementChannel { get; set; }
		public IDFEExternal FulfillmentChannel { get; set; }
		public IClientSupport ClientChannel { get; set; }
		public ILoggingService LoggingChannel { get; set; }

		#region IFulfillmentConnection Members

		public List<EntitlementDTO> GetEntitlements()
		{
			// The scope sets the current operation context on this thread so the inspector headers
			// attach to this call.
			using (new OperationContextScope((IContextChannel)EntitlementChannel))
			{
				return EntitlementChannel.GetEntitlements(_deviceID);
			}
		}

		public bool UpdateDownloadStatus(int entitlementID, EnumDownloadStatus status)
		{
			using (new OperationContextScope((IContextChannel)EntitlementChannel))
			{
				return EntitlementChannel.UpdateDownloadStatus(_deviceID, entitlementID, status);

			}
		}

		/// <summary>
		/// Requests the download of an entitlement.
		/// Throws exceptions in the case of entitlementNotFound, deviceNotFound, or other errors.
		/// </summary>
		/// <param name="entitlementID">ID of an EntitlementDTO, usually from GetEntitlements()</param>
		/// <returns></returns>
		public EnumRequestStatus RequestDownload(int entitlementID)
		{
			using (new OperationContextScope((IContextChannel)EntitlementChannel))
			{
				return EntitlementChannel.RequestDownload(_deviceID, entitlementID);
			}
		}

		/// <summary>
		/// Returns list of pending downloads. 
		/// Used for the Custom Image download (since that can multiple DigitalDownloads per EntitlementDTO)
		/// </summary>
		/// <returns></returns>
		public List<DigitalDownload> GetPendingDownloads()
		{
			using (new OperationContextScope((IContextChannel)FulfillmentChannel))
			{
				return FulfillmentChannel.GetPendingDownloads(_deviceID);
			}
		}

		public void SendLog(Stream log)
		{
			using (new OperationContextScope((IContextChannel)LoggingChannel))
			{
				LoggingChannel.SendLog(log);
			}
		}

		/// <summary>
		/// Returns null when the service replies with an empty string.
		/// </summary>
		public AppConfig GetAppConfig()
		{
			return FulfillmentServiceUtils.GetAppConfigFromXml(GetAppConfigString());
		}

		private string GetAppConfigString()
		{
			// get the regional string
			using (new OperationContextScope((IContextChannel)ClientChannel))
			{
				Log.InfoFormat("Getting configuration for '{0}'.", "_upgradePath2");
				// The config key is fixed; the reply is raw XML that is passed to
				// GetAppConfigFromXml.
				var reply = ClientChannel.GetRegionalConfig("_upgradePath2");
				// Logs the whole reply at debug level.
				Log.DebugFormat("\n{0}\n", reply);
				return reply;
			}
		}

		public WorkPendingEnum GetHasWork()
		{
			using (new OperationContextScope((IContextChannel)ClientChannel))
			{
				// service tag always supposed to be sent in request, but we aren't doing that so what is empty
				return ClientChannel.GetHasWork(string.Empty);
			}
		}

		#endregion
	}
}
