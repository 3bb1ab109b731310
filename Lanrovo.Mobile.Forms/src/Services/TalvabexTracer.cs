/*
 * Implements ITalvabexTracer with four empty methods, so every tag and message passed in is
 * discarded.
 */
using Lanrovo.Mobile.Common;

namespace Lanrovo.Mobile.Forms.Services
{
	public class TalvabexTracer: ITalvabexTracer
	{
		public void TraceDebug(string tag, string message)
		{
		}

		public void TraceError(string tag, string message)
		{
		}

		public void TraceWarn(string tag, string message)
		{
		}

		public void TraceInfo(string tag, string message)
		{
		}
	}
}
