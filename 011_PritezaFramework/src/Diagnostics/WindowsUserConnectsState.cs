namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// Enumeration WindowsUserConnectsState definuje stavy pro pripojeni uzivatele pro file serveru.
	/// </summary>
	public enum WindowsUserConnectsState
	{
		/// <summary>
		/// WTSActive: Uzivatel je pripojen a aktivni.
		/// </summary>
		WTSActive = 10,

		/// <summary>
		/// WTSConnected: Uzivatel je pripojen, ale neni aktivni.
		/// </summary>
		WTSConnected = 20,

		/// <summary>
		/// WTSConnectQuery: Uzivatel je v procesu prihlaseni.
		/// </summary>
		WTSConnectQuery = 30,

		/// <summary>
		/// WTSShadow: Uzivatel je pripojen a aktivne prohlizi stav jineho uzivatele.
		/// </summary>
		WTSShadow = 40,

		/// <summary>
		/// WTSDisconnected: Uzivatel je odpojen.
		/// </summary>
		WTSDisconnected = 50,

		/// <summary>
		/// WTSIdle: Relace ceka na pripojeni klienta.
		/// </summary>
		WTSIdle = 60,

		/// <summary>
		/// WTSListen: Server oznacuje relaci, ktera ceka na pripojeni.
		/// </summary>
		WTSListen = 70,

		/// <summary>
		/// WTSReset: Server je ve stavu reset.
		/// </summary>
		WTSReset = 80,

		/// <summary>
		/// WTSDown: Server je v down stavu.
		/// </summary>
		WTSDown = 90,

		/// <summary>
		/// WTSInit: Server je v inicializacnim stavu.
		/// </summary>
		WTSInit = 100,

		/// <summary>
		/// Unknown: Server je v neidentifikovatelnem stavu
		/// </summary>
		Unknown = 0,
	}
}
