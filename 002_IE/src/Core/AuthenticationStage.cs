namespace ZENMEREX.NCapture.IE.Extension.Core
{
	/// <summary>
	/// Where a sign-in stands after a redirect: see <see cref="AuthenticationRequest.GetStage"/>.
	/// </summary>
	public enum AuthenticationStage
	{
		/// <summary>
		/// The declared order fixes the underlying values: NotComplete is 0, Complete is 1 and
		/// Aborted is 2.
		/// </summary>
		NotComplete,
		Complete,
		Aborted
	}
}
