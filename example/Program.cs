/*
 * Walks one device through a full download cycle against the fulfillment services and prints each
 * reply: it lists the entitlements, requests a download, checks for work, lists the pending
 * downloads, marks the download completed, lists them again, uploads a short log and prints the
 * app configuration. Every call goes through the one connection from
 * FulfillmentServiceUtils.CreateConnection, and any exception ends the run with exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using log4net.Config;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.CDA.Entitlement.Contracts.Models;
using Torritix.Entitlement.Service;
using Torritix.Evrovex.WebApps.Fulfillment.Client;

namespace Torritix.Example
{
	/// <summary>
	/// Runs each connection job once for this device against the services at ServicesUrl.
	/// Usage: Example.exe [entitlementID]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// Sets up log4net with a console appender, since Logging leaves configuration to the
			// host.
			BasicConfigurator.Configure();
			try
			{
				IFulfillmentConnection connection = FulfillmentServiceUtils.CreateConnection();

				List<EntitlementDTO> entitlements = connection.GetEntitlements();
				Console.WriteLine("Entitlements:");
				foreach (var entitlement in entitlements)
					Console.WriteLine("  {0} {1}: {2}, {3}", entitlement.ID, entitlement.Description, entitlement.Status, entitlement.DownloadStatus);

				// With no argument the first entitlement is used; an empty list throws here and a
				// non-numeric argument makes int.Parse throw, both reported through the catch
				// below.
				int entitlementID = args.Length > 0 ? int.Parse(args[0]) : entitlements[0].ID;
				Console.WriteLine("RequestDownload({0}): {1}", entitlementID, connection.RequestDownload(entitlementID));
				Console.WriteLine("GetHasWork: {0}", connection.GetHasWork());
				PrintPendingDownloads(connection, entitlements);

				Console.WriteLine("UpdateDownloadStatus({0}, Completed): {1}", entitlementID,
					connection.UpdateDownloadStatus(entitlementID, EnumDownloadStatus.Completed));
				PrintPendingDownloads(connection, entitlements);

				connection.SendLog(new MemoryStream(Encoding.UTF8.GetBytes("Example run at " + DateTime.Now)));
				Console.WriteLine("SendLog: sent");

				AppConfig config = connection.GetAppConfig();
				if (config == null)
					Console.WriteLine("AppConfig: none");
				else
					Console.WriteLine("AppConfig: version {0} at {1}, hash {2}, polling every {3} or {4} min, upload crash {5}", config.AppVersion,
						config.AppUrl, config.AppHash, config.FastPollingFrequencyMin, config.SlowPollingFrequencyMin, config.UploadCrash);
				return 0;
			}
			catch (Exception ex)
			{
				// Newlines in the message are flattened so the error prints as one line.
				Console.WriteLine("Error: {0}", ex.Message.Replace(Environment.NewLine, " "));
				return 1;
			}
		}

		/// <summary>
		/// Prints each pending download paired with its entitlement under the download's id.
		/// </summary>
		private static void PrintPendingDownloads(IFulfillmentConnection connection, List<EntitlementDTO> entitlements)
		{
			Console.WriteLine("Pending downloads:");
			foreach (var download in connection.GetPendingDownloads())
			{
				var combined = new CombinedEntitlementDownload
				{
					EntitlementDTO = entitlements.First(e => e.ID == download.DigitalDownloadID),
					DownloadDTO = download
				};
				// SetId, as its tests show, also resets the entitlement to Pending and NotStarted,
				// so the status printed next is that reset value, not the server's.
				combined.SetId(download.DigitalDownloadID);
				Console.WriteLine("  {0} {1} (package {2}): {3}, {4}", download.DigitalDownloadID, download.TorritixDescription,
					download.PackageID, combined.EntitlementDTO.Status, combined.EntitlementDTO.DownloadStatus);
			}
		}
	}
}
