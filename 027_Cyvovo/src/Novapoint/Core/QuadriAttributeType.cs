using System.Collections.Generic;
using Cyvovo.Core.UI;
using log4net;
using System.Windows.Forms;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>   The attribute type object in the quadri model object model. </summary>

    public partial class QuadriAttributeType : QuadriBase
    {
        /// <summary>   Gets id of the attribute type. </summary>
        /// <value> The id. </value>

        public int Id
        {
            [DebuggerStepThrough]
            get
            {
                return m_Id;
            }
        }

        /// <summary>   Gets the legal values. </summary>
        /// <value> The legal values. </value>

        public ReadOnlyCollection<QuadriEnumValue> LegalValues
        {
            [DebuggerStepThrough]
            get
            {
                EnsureNotDisposed();
                EnsureLegalValues();
                // Each call wraps the list in a new read-only view; callers cannot change the list
                // but do see later changes to it.
                return new ReadOnlyCollection<QuadriEnumValue>(m_LegalValues);
            }
        }

        /// <summary>   Return the name of the attribute type item. </summary>
        /// <returns>   The name of the attribute type item. </returns>

        public override string ToString()
        {
            if (IsDisposed())
            {
                // A disposed type falls back to the base text, since its name may no longer be
                // readable.
                return base.ToString();
            }
            return Name;
        }

        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuadriAttributeType));

        private int m_Id;
        private QuadriAttributeTypeSet m_QuadriAttributeTypeSet;
        private List<QuadriEnumValue> m_LegalValues;
        private QuadriFeatureTypeItem m_AssociatedFeatureType;
        private QuadriAttributeTypeSet m_SubAttributeTypes;
        private QuadriAttributeTypeGroup m_AttributeTypeGroup;
    }
}
