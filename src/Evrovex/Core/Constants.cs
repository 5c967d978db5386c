namespace Torritix.Evrovex.Core
{
	public static class Constants
	{
		/// <summary>
		/// The largest reply, in bytes, that a service binding accepts.
		/// </summary>
		public const long BindingMaxBufferSize = int.MaxValue;
	}
}
