/*
 * Wraps a single integer error code so it can travel as message Data.
 */
namespace GALRALIX.CADCAM.Setup.Analytics.Data
{
	public class ErrorCodeData
	{
		public int ErrorCode { get; private set; }

		public ErrorCodeData(int errorcode)
		{
			this.ErrorCode = errorcode;
		}
	}
}
