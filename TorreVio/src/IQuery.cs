/*
 * Defines searches over events, transactions and bookmarks. A caller starts an IQuery with Execute
 * and can stop it with Cancel. ResultReceived hands each IQueryResult over together with the
 * current QueryState, and GetQueryResults returns the results as a list. Each result's Type value
 * corresponds to one of the derived result interfaces for events, transactions or bookmarks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace TorreVio
{
	/// <summary>
	/// Values run in reverse of their listed order, so match on names rather than on declaration
	/// position.
	/// </summary>
	public enum QueryResultType
	{
		Bookmarks     = 2,
		Transactions  = 1,
		Events        = 0
	}

	// interface IQueryResult
	public interface IQueryResult
	{
		QueryResultType Type			{ get; }
	}

	public enum QueryType
	{
		Regular		 = 0,
		Continuable  = 1
	}

	public enum QuerySearch
	{
		Unknown			= 0,
		EventsAll		= 1,
		EventsStartTime	= 2,
		EventsType		= 3,
		EventsCategory	= 4,
		EventsDeviceId	= 5,
		EventsActive	= 6,
		RecordingEvents	= 7,
		Transactions	= 8
	}

	public enum QueryState
	{
		Initializing	= 0,
		Executing		= 1,
		Completed		= 2,
		Cancelled		= 3,
		Failure			= 4
	}

	public enum QueryMatch
	{
		Equal			= 0,
		Closest			= 1,
		Greater			= 2,
		GreaterOrEqual	= 3,
		Less			= 4,
		LessOrEqual		= 5
	}

	public delegate void QueryResultHandler(IQueryResult result, QueryState queryState);

	// interface IQuery
	public interface IQuery: IDisposable
	{
		event QueryResultHandler	ResultReceived;
		event VoidHandler			ErrorOccurred;

		AvgError Execute();
		AvgError Cancel();

		QuerySearch				Search 	{ get; }
		QueryType				Type	{ get; }
		QueryState				State	{ get; }
		AvgError				Error	{ get; }


		/// <summary>
		/// bFlush is marshalled as a one-byte bool.
		/// </summary>
		List<IQueryResult>		GetQueryResults([MarshalAs(UnmanagedType.U1)] bool bFlush);
	}

	// interface IQueryContinuable:  IQuery
	public interface IQueryContinuable: IQuery
	{
		/// <summary>
		/// Only continuable queries offer serialization; the text comes back through the out
		/// parameter and the AvgError return reports the outcome.
		/// </summary>
		AvgError Serialize(out string serializedVal);
	}

	// interface IQueryResultBookmarks: IQueryResult
	public interface IQueryResultBookmarks: IQueryResult
	{
		List<IBookmark>		Results 		{ get; }
	}

	public interface IQueryResultEvents: IQueryResult
	{
		/// <summary>
		/// Pairs a matched event with a linked event. Because this is a struct, copying a Result
		/// copies both IEvent references, not the events themselves.
		/// </summary>
		public struct Result
		{
			public IEvent					originalEvent;
			public IEvent					linkedEvent;
		}

		List<Result>	Results { get; }
	}

	// interface IQueryResultTransaction
	public interface IQueryResultTransactions: IQueryResult
	{
		List<ITransaction>	Results	{ get; }
	}
}
