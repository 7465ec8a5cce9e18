using System;


using System.Collections.ObjectModel;

namespace Cyvovo.Core
{
    /// <summary>
    /// Gives access to services by Type or by class id; a missing service gives null, not an
    /// exception.
    /// </summary>
    public interface IServiceSupplier : IService
    {
        /// <summary>
        /// Returns the instance of a service for the given type.
        /// </summary>
        /// <param name="type">The type that represents the service.</param>
        /// <returns>An instance of the service, or null if the service is not available.</returns>
        IService GetService(Type type);

        /// <summary>
        /// Returns the instance of a service for the given class id.
        /// </summary>
        /// <param name="classID">The class id that represents the service.</param>
        /// <returns>An instance of the service, or null if the service is not available.</returns>
        IService GetService(string classID);

        /// <summary>
        /// Returns the number of services that this service provider contains.
        /// This number does not include child services.
        /// </summary>
        int NumServices { get; }

        /// <summary>
        /// Returns the service types in use in this manager.
        /// </summary>
        ReadOnlyCollection<Type> ServiceTypes { get; }
    }

    /// <summary>
    /// Lets services be added and removed, either directly or through a callback that creates them
    /// only when first asked for.
    /// </summary>
    public interface IServiceManager : IServiceSupplier
    {
        /// <summary>
        /// Adds a new service type to this service provider.
        /// </summary>
        /// <param name="serviceType">The service type to add.</param>
        /// <param name="serviceInstance">An instance of the service type. If no instance is specified then the serviceType is assumed to be a singleton type that implements the service type.</param>
        void AddService(Type serviceType, IService serviceInstance);

        /// <summary>
        /// Adds a new service type to this service provider.
        /// </summary>
        /// <param name="serviceType">The service type to add.</param>
        /// <param name="serviceInstance">An instance of the service type. If no instance is specified then the serviceType is assumed to be a singleton type that implements the service type.</param>
        /// <param name="propagate">True if this service should propagate to child service managers.</param>
        void AddService(Type serviceType, IService serviceInstance, bool propagate);

        /// <summary>
        /// Adds a new service type to this service provider.
        /// The service provider invokes the given callback when the service is first requested.
        /// </summary>
        /// <param name="serviceType">The service type to add.</param>
        /// <param name="creatorCallback">A callback object that is used to create the service. This allows a service to be declared as available, but delays the creation of the object until the service is requested.</param>
        void AddService(Type serviceType, ServiceFactoryCallback creatorCallback);
        
        /// <summary>
        /// Adds a new service type to this service provider.
        /// The service provider invokes the given callback when the service is first requested.
        /// </summary>
        /// <param name="serviceType">The service type to add.</param>
        /// <param name="creatorCallback">A callback object that is used to create the service. This allows a service to be declared as available, but delays the creation of the object until the service is requested.</param>
        /// <param name="propagate">True if this service should propagate to child service managers.</param>
        void AddService(Type serviceType, ServiceFactoryCallback creatorCallback, bool propagate);

        /// <summary>
        /// Removes the given service type from the service provider.
        /// If the service type is not present in the service provider this method will return without affect.
        /// </summary>
        /// <param name="serviceType">The type of service to remove.</param>
        void RemoveService(Type serviceType);

        /// <summary>
        /// Removes the given service type from the service provider.
        /// If the service type is not present in the service provider this method will return without affect.
        /// </summary>
        /// <param name="serviceType">The type of service to remove.</param>
        /// <param name="propagate">True if this service was added as a global service by a parent to also remove it from this service manager.</param>
        void RemoveService(Type serviceType, bool propagate);
    }

    /// <summary>
    /// Called with the manager and the requested type, so one callback can create several service
    /// types.
    /// </summary>
    public delegate IService ServiceFactoryCallback(IServiceManager manager, Type serviceType);

}
