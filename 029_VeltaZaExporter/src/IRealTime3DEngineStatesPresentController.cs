namespace VeltaZa.Exporter
{
	/// <summary>
	/// Provides generic interface for errors controllers.
	/// </summary>
	public interface IRealTime3DEngineStatesPresentController
	{
		/// <summary>
		/// Processes engine state.
		/// </summary>
		/// <param name="engineStateInfo"></param>
		void ProcessMessages(RealTime3DEngineStateInfo engineStateInfo);

		/// <summary>
		/// Clears the messages collected by ProcessMessages.
		/// </summary>
		void ClearMessages();
	}
}
