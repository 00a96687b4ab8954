/*
 * Contract for an activation service client: a reachability check, token validation, and listing,
 * activating and deleting instances, the last three authorised by a JWT.
 */
using System.Threading.Tasks;
using FenleTia.Activation.v1.Requests;
using FenleTia.Activation.v1.Responses;

namespace RalroRex.Interfaces
{
    public interface IActivationClient
    {
        Task<bool> Get();
        TokenResponse ValidateToken(ValidateTokenRequest validateTokenRequest);
        Task<ValidateTokenResponse> GetInstances(string jwt);
        Task<InstancesResponse> ActivateInstance(string jwt, ActivateInstanceRequest activateInstanceRequest);
        Task<bool> DeleteInstance(string jwt, DeactivateInstanceRequest deactivateInstanceRequest);
    }
}
