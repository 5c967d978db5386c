/*
 * Exposes two string functions from a native library. BStr return marshaling makes the runtime
 * convert and free the returned strings.
 */
#region Using directives

using System.Runtime.InteropServices;

#endregion

namespace  Torritix.Evrovex.WebApps.Fulfillment.Client
{
    public class ServiceTagWrapper
    {
        #region Custom Methods

        /// <summary>
        /// The DLL is loaded on first call, so a missing library surfaces as DllNotFoundException
        /// from these methods, not at startup.
        /// </summary>
        [DllImport("ServiceTagPlusPlus.dll", EntryPoint = "_GetServiceTagPlus")]
        [return: MarshalAs(UnmanagedType.BStr)]
        static extern string _GetServiceTagPlus();

        [DllImport("ServiceTagPlusPlus.dll", EntryPoint = "_GetServiceTag")]
        [return: MarshalAs(UnmanagedType.BStr)]
        static extern string _GetServiceTag();

        public static string GetServiceTagPlus()
        {
            return _GetServiceTagPlus();
        }

		public static string GetServiceTag()
		{
			return _GetServiceTag();
		}

        #endregion
    }
}
