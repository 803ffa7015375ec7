/*
 * Describes a connection to a recording server: the LoginResult codes its login calls return, and
 * the INvr interface. INvr extends IDataStore with connection and readiness state, authentication,
 * alarm lookup, identity and licence data, and audio-in streams. Authentication is done either
 * with a single Login call or in two steps, where LoginExStart returns an ILoginExInfo that is
 * handed back to LoginExEnd with a hash. The overloads that take a reserved parameter are marked
 * Obsolete, so any call to them draws a compiler warning.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	public enum LoginResult
	{
		/// <summary>
		/// Zero is the only success code; each non-zero value names a distinct failure, so test for
		/// equality with Successful rather than for a range.
		/// </summary>
		Successful			= 0,
		ErrBadPassword		= 1,
		ErrPasswordExpired	= 2,
		ErrSamePassword		= 3,
		ErrUserDisabled		= 4,
		ErrMaxClients		= 5,
		ErrInvalidAddr		= 6,
		ErrNoUser			= 7,
		ErrNoOsCreds		= 8,
		ErrFailure			= 9,
		ErrAlreadyLoggedIn	= 10
	};

	//============================================================

	public interface INvr: IDataStore
	{
		event VoidHandler           InfoChanged;
		event BoolHandler           NvrReady;
		event UuidHandler           AlarmAdd;
		event UuidHandler           AlarmRemove;

		//------------------------------------------------------------
	
		bool Online	{ [return:MarshalAs(UnmanagedType.U1)] get; }

		/// <summary>
		/// Still readable, but per its own attribute text the value does not reflect a real
		/// shutdown, so shutdown handling should not depend on it.
		/// </summary>
		[Obsolete("This method no longer indicates if a site is actually shutting down")]
		bool IsShuttingDown	{ [return:MarshalAs(UnmanagedType.U1)] get; }

		bool Ready				{ [return:MarshalAs(UnmanagedType.U1)] get; }

		//------------------------------------------------------------

		LoginResult	Login(string userName, string passWord);
		[Obsolete("This method is deprecated. Please Use the Login method that does not require the reserved parameter.")]
		LoginResult	Login(string userName, string passWord, uint reserved);

		/// <summary>
		/// First step of the two-step login; the returned ILoginExInfo must be kept and passed to
		/// LoginExEnd for the same attempt.
		/// </summary>
		ILoginExInfo	LoginExStart(string userName);
		[Obsolete("This method is deprecated. Please Use the LoginExStart method that does not require the reserved parameter.")]
		ILoginExInfo	LoginExStart(string userName, uint reserved);
		/// <summary>
		/// Completes the two-step login using the ILoginExInfo from LoginExStart, the computed hash
		/// and the authentication type, and returns the same LoginResult codes as Login.
		/// </summary>
		LoginResult	LoginExEnd(ILoginExInfo loginExInfo, string hash, AuthenticationType authenticationType);
		[Obsolete("This method is deprecated. Please Use the LoginExEnd method that includes the authentication type parameter.")]
		LoginResult	LoginExEnd(ILoginExInfo loginExInfo, string hash);

		bool Authenticated	{ [return:MarshalAs(UnmanagedType.U1)] get; }
		AvgError	Logout();

		//------------------------------------------------------------

		bool 	HasAlarms	{ [return:MarshalAs(UnmanagedType.U1)] get; }
		/// <summary>
		/// Alarms can be found by id or by name, or all read through the Alarms list; HasAlarms
		/// gives a quick check before reading the list.
		/// </summary>
		IAlarm			GetAlarmById(string alarmId);
		IAlarm			GetAlarmByName(string alarmName);
		List<IAlarm>	Alarms		{ get; }

		//------------------------------------------------------------

		string					Name					{ get; }
		string					Hostname				{ get; }
		IPAddress				Address					{ get; }
		ushort					Port					{ get; }
		Version					NvrSoftwareVersion		{ get; }

		ILicenseAbilities		License					{ get; }

		//------------------------------------------------------------

		IAudioInStream			CreateAudioInStream(IEntityCamera camera, FormatParams @params);
	}
}
