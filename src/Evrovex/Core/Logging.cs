#region Using directives

using log4net;

#endregion

namespace Torritix.Evrovex.Core
{
	/// <summary>
	/// Hands out the service's one named logger; configuring log4net is left to the host.
	/// </summary>
	public static class Logging
	{
		public static ILog GetWinServiceLogger()
		{
			return LogManager.GetLogger("WinService");
		}
	}
}
