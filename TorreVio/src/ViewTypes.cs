/*
 * Defines the mouse actions for an image panel and the precision steps for timeline events.
 */
namespace TorreVio
{
	//============================================================

	// enum ImagePanelMouseAction
	public enum ImagePanelMouseAction
	{
		None	= 0x0,
		Pan		= 0x1,
		ZoomIn	= 0x2,
		ZoomOut	= 0x3
	};

	// enum TimelineEventPrecision
	public enum TimelineEventPrecision
	{
		/// <summary>
		/// Each step is ten times coarser than the one before, so precision n spans 10^(n-1)
		/// seconds: 0 is 0.1 s and 7 is one million seconds. Max is an alias of MillionSeconds, not
		/// a separate value.
		/// </summary>
		TenthSecond				= 0x0,
		OneSecond				= 0x1,
		TenSeconds				= 0x2,
		HundredSeconds			= 0x3,
		ThousandSeconds			= 0x4,
		TenThousandSeconds		= 0x5,
		HundredThousandSeconds	= 0x6,
		MillionSeconds			= 0x7,
		Max						= MillionSeconds
	};
}
