/*
 * Exposes outgoing mail server settings, read-only: server address and port, timeout, credentials,
 * SSL and authentication flags, and the sender's address and name. Both bool getters return
 * one-byte marshalled booleans.
 */
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	public interface ISmtpSettings
	{
		string							ServerAddress				{ get; }
		bool NeedsAuthentication	{ [return:MarshalAs(UnmanagedType.U1)] get; }
		bool UsesSSL				{ [return:MarshalAs(UnmanagedType.U1)] get; }
		uint							TimeoutPeriod				{ get; }
		string							Username					{ get; }
		string							Password					{ get; }
		uint							ServerPort					{ get; }
		string							SenderAddress				{ get; }
		string							SenderName					{ get; }
	}
}
