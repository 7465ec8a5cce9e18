/*
 * Represents a terrain model as one object item. It holds its owning model and takes its bounding
 * box, hash code and runtime id from that model, so items of the same model hash alike. Equality
 * is by reference; the item always reports alive and never reports being inside a query.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
    public class TerrainObjectItem : IObjectItem, IDisposable
    {
        public BoundingBox2D CapabilitiesBoundingBox;
        private IModel m_Model;

        public TerrainObjectItem(TerrainModel owner)
        {
            m_Model = owner;
        }

        /// <summary>
        /// Returns 0 for the same instance and ~0, which is -1, for anything else, so different
        /// items have no ordering between them.
        /// </summary>
        public virtual int CompareTo(IObjectBase @object)
        {
            int num = 0;
            if (this != @object)
            {
                num = ~num;
            }

            return num;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(IObjectBase @object)
        {
            return this == @object;
        }

        public virtual bool IsAlive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public virtual IModel Model
        {
            get
            {
                return m_Model;
            }
            // Casts with as, so assigning a model that is not a TerrainModel, or null, leaves the
            // item with a null model.
            set
            {
                m_Model = value as TerrainModel;
            }
        }

        public virtual BoundingBox3D BoundingBox
        {
            get
            {
                // Reads the owner's BoundingBox, which runs the model's lazy initialization first.
                return m_Model.BoundingBox;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsInsideQuery(IQuery query)
        {
            return false;
        }

        public override int GetHashCode()
        {
            return ((object)m_Model).GetHashCode();
        }

        /// <summary>
        /// Combines the model's runtime number, this type's number and the model's hash code, with
        /// zero as the last component.
        /// </summary>
        public virtual ulong RuntimeId
        {
            get
            {
                return ObjectItemUtils.MakeRuntimeId(ObjectItemUtils.GetRuntimeModelNumber(m_Model.ModelId), ObjectItemUtils.GetRuntimeObjectItemTypeNumber(((object)this).GetType()), ((object)m_Model).GetHashCode(), 0);
            }
        }

        private void cleanup()
        {
            m_Model = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
