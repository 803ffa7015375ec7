/*
 * Describes a text data source. It exposes an id and name, the uuids of the reporting NVR and data
 * store, a validity flag, a TextSourceState and an InfoChanged event.
 */
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	// enum TextSourceState
	public enum TextSourceState
	{
		Unknown				= 0x00,
		Enabled				= 0x01,
		Disabled			= 0x02,
		/// <summary>
		/// The last two states separate data that outlived its configuration from data present
		/// without any configuration.
		/// </summary>
		DeletedWithData		= 0x03,
		DataWithoutConfig	= 0x04
	};

	//============================================================

	public interface ITextSource
	{
		event VoidHandler	InfoChanged;

		bool Valid	{ [return:MarshalAs(UnmanagedType.U1)] get; }
	
		string ReportingNvrUuid			{ get; }
		string ReportingDataStoreUuid	{ get; }

		string TextSourceId				{ get; }
		string Name						{ get; }

		TextSourceState State			{ get; }

	}
}
