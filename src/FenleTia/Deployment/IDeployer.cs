/*
 * Declares one operation that deploys a whole deployment package in a single call.
 */
namespace FenleTia.Deployment
{
	public interface IDeployer
	{
		void Deploy(IDeploymentPackage Package);
	}
}
