/*
 * Keeps a set of named properties in two structures held in step: a dictionary for lookup by name
 * and a list for lookup by insertion position. Every add and remove updates both. Removal also
 * disposes the property when it implements IDisposable. Clone copies each property through its own
 * Clone, in list order, and Merge leaves the set unchanged.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    internal class Properties : IProperties, IDisposable
    {
        private Dictionary<string, IProperty> m_dicProperties;

        private List<IProperty> m_Properties;

        public Properties(Properties another)
        {
            m_dicProperties = new Dictionary<string, IProperty>();
            m_Properties = new List<IProperty>();
            foreach (IProperty property2 in another.m_Properties)
            {
                IProperty property3 = property2;
                AddProperty(property3.Clone() as IProperty);
            }
        }

        public Properties()
        {
            m_dicProperties = new Dictionary<string, IProperty>();
            m_Properties = new List<IProperty>();
        }

        public IElement.ElementType GetType()
        {
            return IElement.ElementType.Properties;
        }

        public IElement Clone()
        {
            return new Properties(this);
        }

        public void Merge(IElement another)
        {
        }

        public int Count()
        {
            return m_dicProperties.Count;
        }

        public bool IsPropertyExist(string name)
        {
            return m_dicProperties.ContainsKey(name);
        }

        public void AddProperty(IProperty property)
        {
            // Dictionary.Add throws ArgumentException for a name already present before the list
            // is touched, so the two stay in step; a caller replacing a value must remove the old
            // one first.
            m_dicProperties.Add(property.Name, property);
            m_Properties.Add(property);
        }

        public IProperty GetProperty(int index)
        {
            return m_Properties[index];
        }

        public IProperty GetProperty(string name)
        {
            // An unknown name throws KeyNotFoundException; check IsPropertyExist first.
            return m_dicProperties[name];
        }

        public void RemovePropery(int index)
        {
            // The property is looked up first so that its name can also be removed from the
            // dictionary; an out-of-range index throws before anything changes.
            IProperty property2 = GetProperty(index);
            m_dicProperties.Remove(property2.Name);
            m_Properties.Remove(property2);
            if (property2 is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        public void RemovePropery(string name)
        {
            IProperty property2 = GetProperty(name);
            m_dicProperties.Remove(name);
            m_Properties.Remove(property2);
            if (property2 is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        public bool IsA(IElement.ElementType type)
        {
            return type == GetType();
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                int num = Count() - 1;
                int num2 = num;
                // Removes from the last index down so each removal leaves the lower indices
                // unchanged; with 3 properties it removes index 2, then 1, then 0.
                while (num2 >= 0)
                {
                    RemovePropery(num2);
                    num2--;
                }

                if (m_dicProperties is IDisposable disposable)
                {
                    disposable.Dispose();
                }

                if (m_Properties is IDisposable disposable2)
                {
                    disposable2.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
