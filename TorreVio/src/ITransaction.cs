/*
 * Models a transaction from a text source: its id, the source's id and name, start and end times,
 * and a list of text lines, each with its own timestamp.
 */
using System;
using System.Collections.Generic;


namespace TorreVio
{
	// interface ITransactionLine
	public interface ITransactionLine
	{
		string		Text { get; }
		DateTime	Timestamp { get; }
	}

	// interface ITransaction
	public interface ITransaction
	{
		uint						TransactionId		{ get; }
		string						TextSourceId		{ get; }
		string						TextSourceName		{ get; }
		DateTime					TransactionStart	{ get; }
		DateTime					TransactionEnd		{ get; }
		List<ITransactionLine>		Lines				{ get; }
	}
}
