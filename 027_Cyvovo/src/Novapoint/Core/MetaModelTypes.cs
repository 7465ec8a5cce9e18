using System;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Math;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using System.Xml;

using log4net;
using nvdb;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// This class defines queries that can be used with the meta model
    /// </summary>
    public class MetaModelQuery : IQuery
    {
        private Guid m_modelId;
        private int m_featureTypeID;

        /// <summary>
        /// Gets/Sets the model ID of the model the query should be applied against.
        /// </summary>
        public virtual Guid ModelId
        {
            get
            {
                return m_modelId;
            }
            set
            {
                m_modelId = value;
            }
        }

        /// <summary>
        /// Clones this query. This can be used in persistance as well.
        /// </summary>
        /// <returns></returns>
        public virtual IQuery Clone()
        {
			// Copies both fields; a subclass that adds state must override Clone or its clones
			// lose that state.
			MetaModelQuery clone = new MetaModelQuery();
            clone.ModelId = m_modelId;
            clone.FeatureTypeID = m_featureTypeID;
            return clone;
        }

        /// <summary>
        /// FeatureTypeID from FeatureType table.
        /// </summary>
        public int FeatureTypeID
        {
            get
            {
                return m_featureTypeID;
            }
            set
            {
                m_featureTypeID = value;
            }
        }
    }

    /// <summary>
    /// Class represents information about nettype.
    /// </summary>
    public partial class QuadriNetElementTypeItem : QuadriBaseObjectItem
    {
        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="quadriModel">The model in which this type resides</param>
        /// <param name="project">The project in which this type resides</param>
        /// <param name="netElementTypeId">The ID of the net element type</param>
        internal QuadriNetElementTypeItem(QuadriModel quadriModel, QuadriProjectBase project, int netElementTypeId)
            : base(quadriModel, project)
        {
			// The sets start null and are filled later in the other part of this partial class.
			m_NetElementTypeId = netElementTypeId;
            m_QuadriNetElementTypeSet = null;
            m_QuadriSpatialAttributeTypeSet = null;
		}

        private int m_NetElementTypeId;
        private QuadriSpatialAttributeTypeSet m_QuadriSpatialAttributeTypeSet;

        /// <summary>
        /// Gets the netelement type id
        /// </summary>
        public int NetElementTypeId
        { 
            get
            {
                EnsureNotDisposed();
                return m_NetElementTypeId;
            }
        }

        /// <summary>
        /// Gets bounding box object.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                // Type items have no geometry, so there is no bounding box.
                return null;
            }
        }

        /// <summary>
        /// Returns a default comparrer that compares <see cref="QuadriNetElementTypeItem"/> objects based on their  <see cref="NetElementTypeId"/>
        /// </summary>
        /// <returns></returns>
        public static IEqualityComparer<QuadriNetElementTypeItem> GetDefaultComparer()
        {
            return new Comparer();
        }

        /// <summary>
        /// Type items never fall inside a query.
        /// </summary>
        public override bool IsInsideQuery(IQuery query)
        {
            return false;
        }

        /// <summary>
        /// Gets the RuntimeId
        /// </summary>
        public override ulong RuntimeId
        {
            get
            {
                // The runtime id is derived from the type id, so two items with the same id give
                // the same runtime id.
                return ObjectItemUtils.MakeRuntimeId(this, NetElementTypeId);
            }
        }

        /// <summary>
        /// Gets the local hash code
        /// </summary>
        /// <returns></returns>
        protected override int GetLocalHashCode()
        {
            return m_NetElementTypeId.GetHashCode();
        }

        protected override int LocalCompareTo(IObjectBase other)
        {
            // The cast throws InvalidCastException if other is not a QuadriNetElementTypeItem.
            QuadriNetElementTypeItem b = (QuadriNetElementTypeItem)other;
            return m_NetElementTypeId.CompareTo(b.NetElementTypeId);
        }

        protected override bool LocalEquals(IObjectBase other)
        {
            QuadriNetElementTypeItem b = (QuadriNetElementTypeItem)other;
            return m_NetElementTypeId == b.NetElementTypeId;
        }

        /// <summary>
        /// Delegates to the item's own Equals and GetHashCode, which rest on the type id through
        /// LocalEquals and GetLocalHashCode.
        /// </summary>
        class Comparer : IEqualityComparer<QuadriNetElementTypeItem>
        {
            public bool Equals(QuadriNetElementTypeItem x, QuadriNetElementTypeItem y)
            {
                // x must not be null, or the call throws NullReferenceException.
                return x.Equals(y);
            }
            public int GetHashCode(QuadriNetElementTypeItem obj)
            {
                return obj.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Factory that creates <see cref="QuadriMetaModel"/> instances.
    /// </summary>
    public class QuadriMetaModelFactory : IModelFactory
    {
        /// <summary>
        /// Constructs a new factory
        /// </summary>
		public QuadriMetaModelFactory()
		{
		}

        /// <summary>
        /// The most derived model type that this factory can construct instances for.
        /// </summary>
        public virtual Type ModelType
        {
            get
            {
                return typeof(QuadriMetaModel); 
            }
        }

        /// <summary>
        /// Creates an instance from an XmlElement. 
		/// Parsing the xml is not the responsibility of this method. 
        /// The returned instance should already contain the child nodes it 
		/// should contain and the XmlElement can be considered as only the container 
        /// </summary>
        /// <param name="element">The xml element.</param>
        /// <param name="basePath">The base path to this XML element.</param>
        /// <returns></returns>
        public virtual IModel CreateModel(XmlElement element, string basePath)
        {
			// GetAttribute returns an empty string when the name attribute is absent, so the model
			// name is empty rather than null.
			String modelName = element.GetAttribute("name");

            return new QuadriMetaModel(modelName);
        }

        /// <summary>
        /// Creates an instance with default values.
        /// </summary>
        /// <param name="args">Arguments used for model creation. This property is mostly used with  IConnection property.</param>
        /// <returns>A new IModel instance</returns>
        public virtual IModel CreateModel(IModelArgs args)
        {
            QuadriCreateMetaModelArgs m3rv;
            QuadriMetaModel retVal = null;
            // Any other args type, or null, ends in an ArgumentException.
            m3rv =  args as QuadriCreateMetaModelArgs;
            if (null != m3rv)
            {
                // The returned value is retVal, which is null at this point.
                return retVal;
            }
            throw new ArgumentException("'args' is not a QuadriCreateMetaModelArgs object");
        }

        /// <summary>
        /// Creates a connection. No connection is created for meta models.
        /// </summary>
        /// <param name="connectionType">The connection type that should be created</param>
        /// <returns></returns>
        public virtual Cyvovo.Core.IO.IConnection CreateConnection(Cyvovo.Core.IO.ConnectionTypes connectionType)
        {
            // Meta models have no connection, so callers must allow for null.
            return null;
        }

        protected static ILog m_Log = LogManager.GetLogger(typeof(QuadriMetaModelFactory));
    }
}
