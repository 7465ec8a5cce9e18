/*
 * Keeps a registry of converter services keyed by the full name of their type. Each entry is
 * either a ready instance or a factory callback. The AddService overloads write the type and the
 * entry into two dictionaries under the same key, and RemoveService deletes both. GetService looks
 * up the key and either returns the stored instance or calls the factory with this manager and the
 * registered type. Registering the same type again replaces the earlier entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.IO
{
    public class ConverterManager : IServiceManager
    {
        #region IServiceManager
        /// <summary>
        /// These two maps are keyed by Type.FullName: this one holds the Type, and m_Services holds
        /// either an IService or a ServiceFactoryCallback, always written and removed together.
        /// </summary>
        private Dictionary<string, Type> m_ServiceTypes = new Dictionary<string, Type>();
        private Dictionary<string, object> m_Services = new Dictionary<string, object>();
        
        /// <summary>
        /// A null type or null callback makes the call do nothing, without an error.
        /// </summary>
        public void AddService(Type serviceType, ServiceFactoryCallback creatorCallback, bool propagate)
        {
            if (null != serviceType && creatorCallback != null)
            {
                m_ServiceTypes[serviceType.FullName] = serviceType;
                m_Services[serviceType.FullName] = creatorCallback;
            }
        }

        public void AddService(Type serviceType, ServiceFactoryCallback creatorCallback)
        {
            AddService(serviceType, creatorCallback, false);
        }

        public void AddService(Type serviceType, IService serviceInstance, bool propagate)
        {
            if (null != serviceType && serviceInstance != null)
            {
                m_ServiceTypes[serviceType.FullName] = serviceType;
                m_Services[serviceType.FullName] = serviceInstance;
            }
        }

        public void AddService(Type serviceType, IService serviceInstance)
        {
            AddService(serviceType, serviceInstance, false);
        }

        public void RemoveService(Type serviceType, bool propagate)
        {
            if (null == serviceType)
                return;
            
            string typeName = serviceType.FullName;
            if (m_Services.ContainsKey(typeName))
            {
                m_Services.Remove(typeName);
                m_ServiceTypes.Remove(typeName);
            }
        }

        public void RemoveService(Type serviceType)
        {
            RemoveService(serviceType, false);
        }

        /// <summary>
        /// A factory entry is called on every lookup, so each call gets whatever the callback
        /// returns rather than a cached result; an unknown key returns null.
        /// </summary>
        public IService GetService(string classID)
        {
            IService service = null;
            if (m_Services.ContainsKey(classID))
            {
                object serviceObject = m_Services[classID];
                if (serviceObject is ServiceFactoryCallback)
                {
                    var factory = serviceObject as ServiceFactoryCallback;
                    service = factory(this, m_ServiceTypes[classID]);
                }
                else
                {
                    service = serviceObject as IService;
                }
            }
            return service;
        }

        public IService GetService(Type type)
        {
            IService service = null;
            if (null != type)
            {
                service = GetService(type.FullName);
            }
            return service;
        }

        public int NumServices
        {
            // Counts registered types, which equals the entry count because both maps change
            // together.
            get { return m_ServiceTypes.Count; }
        }

        public ReadOnlyCollection<Type> ServiceTypes
        {
            get
            {
                // Copies the types into a new list, so later registrations do not show up in a
                // collection already returned.
                var list = new List<Type>();
                foreach (var kvp in m_ServiceTypes)
                {
                    list.Add(kvp.Value);
                }
                return list.AsReadOnly();
            }
        }
        #endregion
    }
}
