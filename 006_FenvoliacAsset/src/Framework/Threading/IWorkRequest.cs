namespace Fenvolia.cAsset.Framework.Threading {
	/// <summary>
	/// Summary description for IWorkRequest.
	/// </summary>
	public interface IWorkRequest {
		/// <summary>
		/// When the state is WaitingToRun, this will cancel the execution. If the state is Running,
		/// no attempt will be made to stop it.
		/// </summary>
		/// <returns>True or false indicating whether the state of the work request has changed.</returns>
		bool Cancel();
	}
}
