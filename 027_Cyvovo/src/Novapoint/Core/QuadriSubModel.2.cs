#nullable disable annotations

using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriSubModel: a sub-model of a model, a project of its own placed in the model at its insertion
    /// point and tied to the model's feature that stands for it (its mother feature).
    /// </summary>
    public partial class QuadriSubModel
    {
        internal unsafe QuadriSubModel(QuadriModel quadriModel, nvdb.Project* project, Guid guid)
            : base(quadriModel, project)
        {
            m_Guid = guid.ToString();
            m_Name = string.Empty;
            m_Description = string.Empty;
            m_Uri = string.Empty;
        }

        /// <summary>
        /// The lasting id of the sub-model (a guid as text, the key of the model's sub-models).
        /// </summary>
        public string GUID
        {
            get
            {
                return m_Guid;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value ?? string.Empty;
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Where the sub-model comes from.
        /// </summary>
        public string URI
        {
            get
            {
                return m_Uri;
            }
            set
            {
                m_Uri = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Where the sub-model is placed in the model.
        /// </summary>
        public Point3D InsertionPoint { get; set; }

        /// <summary>
        /// The model's feature that stands for the sub-model, or null.
        /// </summary>
        public QuadriFeatureItem MotherFeature { get; set; }

        private readonly string m_Guid;
        private string m_Name;
        private string m_Description;
        private string m_Uri;
    }
}
