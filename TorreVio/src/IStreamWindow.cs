/*
 * Extends IStream with a write-only Windows Forms control that hosts the stream.
 */
namespace TorreVio
{
	//============================================================

	public interface IStreamWindow: IStream
	{
		System.Windows.Forms.Control StreamControl { set; }
	}
}
