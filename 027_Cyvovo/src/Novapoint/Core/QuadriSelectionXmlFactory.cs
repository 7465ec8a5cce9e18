using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Selection xml format for building instances of <see cref="QuadriSelection"/>.
    /// </summary>
    internal class QuadriSelectionXmlFactory
    {
        private string m_xml;

        /// <summary>
        /// Initialize a new instance
        /// </summary>
        /// <param name="xml">The xml string</param>
        public QuadriSelectionXmlFactory(string xml)
        {
            // The field is assigned before the null check, but a null xml still throws, so no
            // instance ever exists with a null string.
            this.m_xml = xml;
            if (null == xml)
                throw new ArgumentNullException("xml");
        }

        /// <summary>
        /// The selection property the xml describes, made in <paramref name="objectPool"/>; the name is the one the
        /// xml gives.
        /// </summary>
        public unsafe nvdb.SelectionProperty* ProvideSelectionProperty(string name, nvdb.ObjectPool* objectPool)
        {
            return nvdb.ObjectPool.Allocate<nvdb.SelectionProperty>(objectPool, m_xml);
        }
    }
}
