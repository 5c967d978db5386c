/*
 * Status values used in the entitlement service's requests and replies.
 */
namespace Torritix.CDA.Entitlement.Contracts.Enums
{
	public enum EnumEntitlementStatus
	{
		Pending
	}

	public enum EnumDownloadStatus
	{
		NotStarted,
		InProgress,
		Completed,
		Failed
	}

	public enum EnumRequestStatus
	{
		Requested,
		AlreadyRequested
	}
}
