using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Cyvovo.Core
{
    /// <summary>
    /// The application's service manager: keeps services by the type they were added under and
    /// hands them out by that type or by its full name. A service added through a callback is
    /// made when it is first asked for, and kept from then on.
    /// </summary>
    public class ServiceManager : IServiceManager
    {
        private static readonly ServiceManager m_Instance = new ServiceManager();

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, Type> m_ServiceTypes = new Dictionary<string, Type>();
        private readonly Dictionary<string, IService> m_Services = new Dictionary<string, IService>();
        private readonly Dictionary<string, ServiceFactoryCallback> m_Creators = new Dictionary<string, ServiceFactoryCallback>();

        /// <summary>
        /// The one service manager of the application.
        /// </summary>
        public static ServiceManager Instance
        {
            get { return m_Instance; }
        }

        #region IServiceManager

        public void AddService(Type serviceType, IService serviceInstance)
        {
            AddService(serviceType, serviceInstance, false);
        }

        /// <summary>
        /// Adding a type again replaces the service added before. Without an instance the type
        /// itself is the service, made on first request. This manager has no child managers, so
        /// propagate changes nothing.
        /// </summary>
        public void AddService(Type serviceType, IService serviceInstance, bool propagate)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (serviceInstance == null)
            {
                AddService(serviceType, (manager, type) => (IService)Activator.CreateInstance(type), propagate);
                return;
            }
            if (!serviceType.IsInstanceOfType(serviceInstance))
            {
                throw new ArgumentException(string.Format("The service {0} is not of type {1}", serviceInstance.GetType(), serviceType), "serviceInstance");
            }
            lock (m_Lock)
            {
                string key = serviceType.FullName;
                m_Creators.Remove(key);
                m_ServiceTypes[key] = serviceType;
                m_Services[key] = serviceInstance;
            }
        }

        public void AddService(Type serviceType, ServiceFactoryCallback creatorCallback)
        {
            AddService(serviceType, creatorCallback, false);
        }

        public void AddService(Type serviceType, ServiceFactoryCallback creatorCallback, bool propagate)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (creatorCallback == null)
            {
                throw new ArgumentNullException("creatorCallback");
            }
            lock (m_Lock)
            {
                string key = serviceType.FullName;
                m_Services.Remove(key);
                m_ServiceTypes[key] = serviceType;
                m_Creators[key] = creatorCallback;
            }
        }

        public void RemoveService(Type serviceType)
        {
            RemoveService(serviceType, false);
        }

        public void RemoveService(Type serviceType, bool propagate)
        {
            if (serviceType == null)
            {
                return;
            }
            lock (m_Lock)
            {
                string key = serviceType.FullName;
                m_ServiceTypes.Remove(key);
                m_Services.Remove(key);
                m_Creators.Remove(key);
            }
        }

        #endregion

        #region IServiceSupplier

        public IService GetService(Type type)
        {
            return type == null ? null : GetService(type.FullName);
        }

        /// <summary>
        /// The class id is the full name of the type the service was added under.
        /// </summary>
        public IService GetService(string classID)
        {
            if (classID == null)
            {
                return null;
            }
            ServiceFactoryCallback creator;
            Type serviceType;
            lock (m_Lock)
            {
                IService service;
                if (m_Services.TryGetValue(classID, out service))
                {
                    return service;
                }
                if (!m_Creators.TryGetValue(classID, out creator))
                {
                    return null;
                }
                serviceType = m_ServiceTypes[classID];
            }
            // The callback runs outside the lock, since it may ask for other services.
            IService created = creator(this, serviceType);
            if (created == null)
            {
                m_Log.WarnFormat("The creator of service {0} gave no service", classID);
                return null;
            }
            lock (m_Lock)
            {
                if (m_Creators.TryGetValue(classID, out ServiceFactoryCallback current) && current == creator)
                {
                    m_Creators.Remove(classID);
                    m_Services[classID] = created;
                }
            }
            return created;
        }

        public int NumServices
        {
            get
            {
                lock (m_Lock)
                {
                    return m_ServiceTypes.Count;
                }
            }
        }

        public ReadOnlyCollection<Type> ServiceTypes
        {
            get
            {
                lock (m_Lock)
                {
                    return new List<Type>(m_ServiceTypes.Values).AsReadOnly();
                }
            }
        }

        #endregion

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
