/*
 * Defines enums for a panel's stream mode, region of interest and image quality, plus read-only
 * interfaces for a saved panel and its image-panel form. SavedPanelType, ISavedPanel and
 * ISavedImagePanel are marked Obsolete, so any use of them draws a compiler warning.
 */
using System;
using System.Drawing;


namespace TorreVio
{
	//============================================================

	public enum StreamMode
	{
		Live		= 0x00,
		Playback	= 0x01
	};

	// enum SavedPanelType
	[Obsolete("Undocumented feature, do not use")]
	public enum SavedPanelType
	{
		Empty	= 0x0,
		/// <summary>
		/// Values are not contiguous (Image is 5), so convert raw values by cast rather than by
		/// treating them as an index.
		/// </summary>
		Image	= 0x5
	};

	// enum PanelRoi
	public enum PanelRoi
	{
		Center		= 0x0,
		FitToPanel	= 0x1
	};

	// enum ImageQuality
	public enum ImageQuality
	{
		Max		= 0x0,
		High	= 0x1,
		Medium	= 0x2,
		Low		= 0x3
	};

	// interface ISavedPanel
	[Obsolete("Undocumented feature, do not use")]
	public interface ISavedPanel
	{
		string				Uuid					{ get; }
		string				Description				{ get; }
		SavedPanelType		Type					{ get; }
		uint				Position				{ get; }
	}

	// interface ISavedImagePanel
	[Obsolete("Undocumented feature, do not use")]
	public interface ISavedImagePanel: ISavedPanel
	{
		string				DeviceUuid				{ get; }
		StreamMode			Mode					{ get; }
		PanelRoi			Roi						{ get; }
	}
}
