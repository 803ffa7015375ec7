/*
 * Describes a saved view, read-only: its id, name, layout, logical id and panels, a lookup of one
 * panel by uuid, and an InfoChanged event. The whole interface is marked Obsolete.
 */
using System;
using System.Collections.Generic;


namespace TorreVio
{
	// interface ISavedView
	[Obsolete("Undocumented feature, do not use")]
	public  interface ISavedView
	{
		event VoidHandler			InfoChanged;

		string						SavedViewId				{ get; }
		string						Name					{ get; }
		ILayout						Layout					{ get; }
		List<ISavedPanel>			SavedPanels				{ get; }
		uint						LogicalId				{ get; }

		ISavedPanel					GetSavedPanelById(string SavedPanelUuid);
	}
}
