/*
 * Adapts a feature item into a row for the object-size listing, exposing its ID, display name,
 * type, memory size and server status, and answering text-filter queries against its name and
 * type. Size and status are read from the feature lazily on first access and then cached in
 * fields, and SetSize can overwrite the cached size.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Collections;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
    internal class FeatureSizeItem : IObjectSizeItem, ITextFilterable
    {
        public FeatureSizeItem(QuadriFeatureItem feature, Boolean deleted)
        {
            m_Feature = feature;
            Id = new SpecialInteger(feature.FeatureId);
            // A deleted item keeps the Deleted status, because the Status getter only consults the
            // feature's own state while m_Status has no value.
            if (deleted)
                m_Status = QuadriItemServerState.Deleted;
        }
        public String CategoryName
            => Properties.Resources.FeaturesCategory;

        public SpecialInteger Id { get; }

        public String Name
        {
            get
            {
                String name = m_Feature.Name;
                if (!String.IsNullOrEmpty(name))
                    return name;
                // Falls back to the type name when the feature's name is null or empty.
                return m_Feature.FeatureTypeName;
            }
        }

        public MemorySize Size
        {
            get
            {
                // Zero means not yet measured, so a stream whose size really is zero bytes is
                // queried again on every access.
                if (m_Size.Value == 0)
                    m_Size.Value = m_Feature.GetStreamSize(false);
                return m_Size;
            }
        }

        public void SetSize(UInt64 size)
        {
            m_Size.Value = size;
        }

        public String TypeName
            => m_Feature.FeatureTypeName;

        public String Status
        {
            get
            {
                if (!m_Status.HasValue)
                    m_Status = m_Feature.FeatureState;
                return m_Status.ToString();
            }
        }

        public Boolean ContainsText(String text)
        {
            StringComparison comparisonType = StringComparison.InvariantCultureIgnoreCase;
            return (Name.IndexOf(text, comparisonType) != -1) || (TypeName.IndexOf(text, comparisonType) != -1);
        }

        public Boolean ContainsWords(IEnumerable<String> words)
        {
            // Every word must occur in Name or TypeName, ignoring case, and an empty word list
            // matches.
            foreach (String word in words)
            {
                if (!ContainsText(word))
                    return false;
            }
            return true;
        }

        public IObjectBase Object
            => m_Feature;

        private readonly QuadriFeatureItem m_Feature;
        private MemorySize m_Size;
        private QuadriItemServerState? m_Status;
    }
}
