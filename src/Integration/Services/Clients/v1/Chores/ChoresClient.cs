using Integration.Services.Api;
using Integration.Services.Api.Chores;
using Integration.Services.Clients.v1.Processes;
namespace Integration.Services.Clients.v1.Chores
{
	/// <summary>
	/// The class is named ChoresClient even though the file is ChoreClient; callers use the class
	/// name.
	/// </summary>
	public class ChoresClient : Client<Chore> {

    /// <summary>Initializes a new instance of the ChoresClient class.</summary>
    /// <param name="details">The authentication details.</param>
    public ChoresClient(AuthenticationDetails details) : base(details) { }
  }
}
