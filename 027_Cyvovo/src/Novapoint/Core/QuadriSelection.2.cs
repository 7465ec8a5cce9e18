#nullable disable annotations

using System;
using System.Linq;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriSelection: its chosen task definitions and feature type groups, and its queries copied from
    /// another selection.
    /// </summary>
    public sealed partial class QuadriSelection
    {
        /// <summary>
        /// True when the selection picks single features only: its feature query takes neither all features nor
        /// whole feature types, and it chooses no task definitions or feature type groups.
        /// </summary>
        public bool IsPureFeatureInstanceQuery()
        {
            if (IsNetElementQuery || FeatureQuery.SelectAll || ChoosenTaskDefinitionIds.Count > 0 || ChoosenFeatureTypeGroupIds.Count > 0)
            {
                return false;
            }
            return FeatureQuery.SelectedFeatureTypes.Any() && FeatureQuery.SelectedFeatureTypes.All(type => type.SelectionMode == FeatureTypeSelectionMode.Instances);
        }

        /// <summary>
        /// Gives <paramref name="options"/> a copy of this selection to run on <paramref name="model"/> (see
        /// SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions).
        /// </summary>
        public void ApplyQueryToFeatureQueryToolOptions(Tools.FeatureQueryToolOptions options, QuadriModel model, QuadriTaskDefinition taskDefinition)
        {
            Tools.Utilities.SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(this, options, model, taskDefinition);
        }

        /// <summary>
        /// Makes the chosen id sets and, when the selection is read from a provider, asks it for the selection
        /// property.
        /// </summary>
        private unsafe void InitManaged()
        {
            m_ChoosenTaskDefinitionIds = new ChoosenIdSet();
            m_ChoosenTaskDefinitionIds.Changed += new EventHandler<IdSetChangedEventArgs>(ChoosenTaskDefinitionIdsChanged);
            m_ChoosenFeatureTypeGroupIds = new ChoosenIdSet();
            m_ChoosenFeatureTypeGroupIds.Changed += new EventHandler<IdSetChangedEventArgs>(ChoosenFeatureTypeGroupIdsChanged);
            if (null != m_ProvideSelectionProperty)
            {
                m_SelectionPropertyPool = nvdb.ObjectPool.Create();
                m_SelectionProperty = m_ProvideSelectionProperty(m_Name, m_SelectionPropertyPool);
            }
        }

        private void ChoosenTaskDefinitionIdsChanged(object sender, IdSetChangedEventArgs e)
        {
            NotifyChange();
        }

        private void ChoosenFeatureTypeGroupIdsChanged(object sender, IdSetChangedEventArgs e)
        {
            NotifyChange();
        }

        /// <summary>
        /// Makes this selection's feature query pick what <paramref name="source"/> picks.
        /// </summary>
        private void CopyFeatureQuery(QuadriFeatureQuery source)
        {
            QuadriFeatureQuery target = FeatureQuery;
            if (ReferenceEquals(source, target))
            {
                return;
            }

            target.BeginUpdate();
            try
            {
                target.SelectedFeatureTypes.Clear();
                if (null != source)
                {
                    foreach (SelectedFeatureType type in source.SelectedFeatureTypes)
                    {
                        SelectedFeatureType copy = target.SelectedFeatureTypes.Add(type.FeatureTypeId);
                        copy.FeatureInstanceIDs.AddRange(type.FeatureInstanceIDs);
                        copy.SelectionMode = type.SelectionMode;
                    }
                    target.SelectAll = source.SelectAll;
                    target.SelectAllLocations = source.SelectAllLocations;
                    CopyShapes(source, target);
                }
            }
            finally
            {
                target.EndUpdate();
            }
        }

        /// <summary>
        /// Makes this selection's net element query pick what <paramref name="source"/> picks.
        /// </summary>
        private void CopyNetElementQuery(QuadriNetElementQuery source)
        {
            QuadriNetElementQuery target = NetElementQuery;
            if (ReferenceEquals(source, target))
            {
                return;
            }

            target.BeginUpdate();
            try
            {
                target.InstanceIds.Clear();
                if (null != source)
                {
                    target.InstanceIds.AddRange(source.InstanceIds);
                    target.SelectNodes = source.SelectNodes;
                    target.SelectAll = source.SelectAll;
                    target.SelectAllLocations = source.SelectAllLocations;
                    CopyShapes(source, target);
                }
            }
            finally
            {
                target.EndUpdate();
            }
        }

        private static void CopyShapes(QuadriGeoBaseQuery source, QuadriGeoBaseQuery target)
        {
            target.LocationShapes.Clear();
            foreach (QuadriLocationShapeBase shape in source.LocationShapes)
            {
                target.LocationShapes.Add(shape.Clone());
            }
        }

        private unsafe nvdb.ObjectPool* m_SelectionPropertyPool;
    }
}
