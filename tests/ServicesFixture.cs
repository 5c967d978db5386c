using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// The device, the fake connection, the proxy variable and the server's state are process-wide:
// no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	/// <summary>
	/// Names the device before FulfillmentServiceUtils reads it, once per process, and runs the
	/// stand-in services server at the configured ServicesUrl.
	/// </summary>
	public class ServicesFixture : IDisposable
	{
		public const string DeviceTag = "TAG-0001";

		private readonly Process _server;
		private readonly StringBuilder _output = new StringBuilder();

		public ServicesFixture()
		{
			Environment.SetEnvironmentVariable("SERVICE_TAG", DeviceTag);
			string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/fulfillment_services.py");
			int port = new Uri(ConfigurationManager.AppSettings["ServicesUrl"]).Port;
			_server = new Process { StartInfo = new ProcessStartInfo("python3", "-u \"" + Path.GetFullPath(script) + "\" " + port)
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
			_server.OutputDataReceived += (sender, e) => { lock (_output) _output.AppendLine(e.Data); };
			_server.ErrorDataReceived += (sender, e) => { lock (_output) _output.AppendLine(e.Data); };
			_server.Start();
			_server.BeginOutputReadLine();
			_server.BeginErrorReadLine();
			if (!WaitForOutput("listening on"))
				throw new InvalidOperationException("The stand-in server did not start: " + _output);
		}

		/// <summary>
		/// Waits a few seconds for the server to print the text.
		/// </summary>
		public bool WaitForOutput(string text)
		{
			return SpinWait.SpinUntil(() => { lock (_output) return _output.ToString().Contains(text); }, 10000);
		}

		public void Dispose()
		{
			_server.Kill();
		}
	}

	[CollectionDefinition("Services")]
	public class ServicesCollection : ICollectionFixture<ServicesFixture>
	{
	}
}
