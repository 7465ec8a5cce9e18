#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriSpatialAttributeType : QuadriBase
    {
        /// <summary>
        /// Id for this attribute type definition.
        /// </summary>
        /// <memberof>QuadriSpatialAttributeType</memberof>
        /// <value name="Id">numerical id.</value>
        public Int32 Id
        {
            get
            {
                // The numeric id of this spatial attribute type definition.
                return m_Id;
            }
        }

        private Int32 m_Id;
        private QuadriSpatialAttributeTypeSet m_QuadriSpatialAttributeTypeSet;
    }
}
