/*
 * One analytics event: a UTC timestamp taken when the object is created, plus session, product,
 * stage, phase and an optional payload. SetupAnalytics.Log writes each event as one JSON line, and
 * AnalyseLog reads it back, using DataType to restore the payload's class.
 */
using System;
namespace GALRALIX.CADCAM.Setup.Analytics.Messages
{
	public class BaseMessage
	{
		public DateTime UtcTimestamp { get; set; } = DateTime.UtcNow;
		public Guid SessionID { get; set; }
		public String ShortProductName { get; set; }
		public String Stage { get; set; }
		public String Phase { get; set; }
		public Object Data { get; set; }
		public Type DataType { get; set; }

		public BaseMessage(Guid sessionid, String shortproductname, String stage, String phase, Object data)
		{
			// Empty arguments are skipped, so an empty stage or phase leaves the property null
			// rather than an empty string, and it is serialized as null.
			if (sessionid.Equals(Guid.Empty) == false)
				this.SessionID = sessionid;
			if (string.IsNullOrEmpty(shortproductname) == false)
				this.ShortProductName = shortproductname;
			if (string.IsNullOrEmpty(stage) == false)
				this.Stage = stage;
			if (string.IsNullOrEmpty(phase) == false)
				this.Phase = phase;
			if (data != null)
			{
				this.Data = data;
				// DataType records the payload's runtime class so AnalyseLog can rebuild it after
				// a JSON round trip; with a null payload both stay null.
				this.DataType = data.GetType();
			}
		}
	}
}
