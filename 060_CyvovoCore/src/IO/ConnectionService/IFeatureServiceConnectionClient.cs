/*
 * Connection client that turns a serialized option string into connect options.
 */
namespace Cyvovo.Core.IO.ConnectionService
{
	public interface IFeatureServiceConnectionClient : IConnectionServiceClient
	{
		IConnectOptions GetFeaturesFromExternalService (string serializableOptions);
	}
}
