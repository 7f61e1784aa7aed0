using System.Runtime.CompilerServices;

namespace StartServices
{
	// Argument handler delegate
	public delegate void StartServiceHandler (object sender, CStartServiceEventArgs e);

	// Interface to start and stop the service
	public interface IStartService
	{
		/// <summary>
		/// Receives the startup argument array.
		/// </summary>
		void Start(string[] args);
	}
}
