#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The shape attribute types of a project's type registry (medium, quality, digitization scale, ...), by kind.
    /// </summary>
    public class QuadriShapeAttributeTypeSet : QuadriBase
    {
        internal QuadriShapeAttributeTypeSet(QuadriModel quadriModel, QuadriProjectBase project, SortedDictionary<string, nvdb.AttributeTypeData> shapeAttributeTypes)
            : base(quadriModel, project)
        {
            m_Types = new List<KeyValuePair<QuadriShapeAttributeType, QuadriAttributeType>>();
            foreach (KeyValuePair<string, nvdb.AttributeTypeData> type in shapeAttributeTypes)
            {
                QuadriShapeAttributeType kind;
                if (Enum.TryParse(type.Key, out kind))
                {
                    m_Types.Add(new KeyValuePair<QuadriShapeAttributeType, QuadriAttributeType>(kind, new QuadriAttributeType(quadriModel, project, type.Value)));
                }
            }
        }

        /// <summary>
        /// Number of shape attribute types.
        /// </summary>
        public int Count
        {
            get
            {
                EnsureNotDisposed();
                return m_Types.Count;
            }
        }

        /// <summary>
        /// The kind of the shape attribute type at <paramref name="index"/>.
        /// </summary>
        public QuadriShapeAttributeType GetShapeTypeByIndex(int index)
        {
            EnsureNotDisposed();
            return m_Types[index].Key;
        }

        /// <summary>
        /// The attribute type of the shape attribute <paramref name="kind"/>, or null when the registry has none.
        /// </summary>
        public QuadriAttributeType Find(QuadriShapeAttributeType kind)
        {
            EnsureNotDisposed();
            foreach (KeyValuePair<QuadriShapeAttributeType, QuadriAttributeType> type in m_Types)
            {
                if (type.Key == kind)
                {
                    return type.Value;
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (KeyValuePair<QuadriShapeAttributeType, QuadriAttributeType> type in m_Types)
                {
                    type.Value.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private readonly List<KeyValuePair<QuadriShapeAttributeType, QuadriAttributeType>> m_Types;
    }
}
