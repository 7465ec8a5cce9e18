/*
 * Holds the settings of the alignment design tool: the output feature type, which feature types
 * may be chosen, creation and tool mode, the network features to copy, template and phase, plus
 * conversion files. Property setters raise NotifyChange only when the value really changes.
 * Changes in the nested ConversionFiles are forwarded as changes of this object. A static
 * recently-used list of feature type ids is shared by all instances and written to user settings
 * each time an id is added. The explicit IFeatureTypeToolOptions and IConversionFileContainer
 * members expose the same state under those interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class AlignmentOptions : ToolOptions, IFeatureTypeToolOptions, IConversionFileContainer
    {
        public ConversionFileToolOptions ConversionFiles { get; } = new ConversionFileToolOptions();
        /// <summary>
        /// Filled only through AssignNetworkFeaturesToBeCopied, which copies ids into this set, so
        /// the set instance itself is never replaced.
        /// </summary>
        public HashSet<int> NetworkFeaturesToBeCopied { get; } = new HashSet<int>();
        private int m_OutFeatureTypeID;

        private AlignmentTaskSerializer.CreationModes m_CreationMode;

        /// <summary>
        /// Carries what an upgrade needs: the creation mode and the output feature type id it
        /// started from. The constructor rejects any mode other than FeatureTemplate or
        /// SelectedFeatureType with an ArgumentException, so an existing instance always holds one
        /// of those two.
        /// </summary>
        public class UpgradeInfo
        {
            public UpgradeInfo(AlignmentTaskSerializer.CreationModes creationMode, int originalOutFeatureTypeId)
            {
                if (creationMode != AlignmentTaskSerializer.CreationModes.FeatureTemplate &&
                    creationMode != AlignmentTaskSerializer.CreationModes.SelectedFeatureType)
                {
                    throw new ArgumentException("Only FeatureTemplate or SelectedFeatureType are valid creation modes for upgrade", nameof(creationMode));
                }
                CreationMode = creationMode;
                OriginalOutFeatureTypeId = originalOutFeatureTypeId;
            }

            public AlignmentTaskSerializer.CreationModes CreationMode { get; }
            public int OriginalOutFeatureTypeId { get; }
        }

        public AlignmentOptions()
        {
            // Forwards every change of the nested conversion file options, including those raised
            // by its own Reset, so listeners of this object see them.
            ConversionFiles.Changed += (sender, e) => this.NotifyChange();
        }

        public int OutFeatureTypeID
        {
            get { return m_OutFeatureTypeID; }
            set
            {
                if (value != m_OutFeatureTypeID)
                {
                    m_OutFeatureTypeID = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Starts false, but Reset sets it to true; ReadOnly in the feature type interface is its
        /// inverse.
        /// </summary>
        private bool m_AllowToSetFeatureType = false;

        public bool AllowToSetFeatureType
        {
            get { return m_AllowToSetFeatureType; }
            set
            {
                if (value != m_AllowToSetFeatureType)
                {
                    m_AllowToSetFeatureType = value;
                    NotifyChange();
                }
            }
        }

        public UpgradeInfo UpgradeInstructions { get; set; }

        /// <summary>
        /// The try/finally keeps EndUpdate paired with BeginUpdate even if one of the resets
        /// throws. Phase becomes the description text of QuadriPhaseAttributeEnumType.Current, not
        /// the enum value.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                OutFeatureTypeID = 0;
                AllowToSetFeatureType = true;
                PossibleFeatureTypeIds = m_DefaultIdList;
                ConversionFiles?.Reset();
                CreationMode = AlignmentTaskSerializer.CreationModes.UserDefined;
                ToolMode = AlignmentToolModes.Invalid;
                AssignNetworkFeaturesToBeCopied(null);
                FeatureTemplateFile = null;
                UpgradeInstructions = null;
                UpgradingTemplate = null;
                Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Current);
            }
            finally
            {
                EndUpdate();
            }

        }

        private static readonly int[] m_EmptyIdList = new int[0];
        /// <summary>
        /// Starting value of PossibleFeatureTypeIds, and the value it takes whenever it is given
        /// null or Reset runs.
        /// </summary>
        private static readonly int[] m_DefaultIdList = { 2000120, 2000108, 2000130, 2000107, 2000127, 2000110, 2000125, 1000194, 2000117, 2000106, 2000119, 2000134, 2000109 };

        private int[] m_PossibleFeatureTypeIds = m_DefaultIdList;

        public int[] PossibleFeatureTypeIds
        {
            get { return m_PossibleFeatureTypeIds; }
            set
            {
                if (value == null) value = m_DefaultIdList;
                // Compares array references, not contents: a new array with the same ids still
                // raises NotifyChange, while null when the default list is already set does not.
                if (value != m_PossibleFeatureTypeIds)
                {
                    m_PossibleFeatureTypeIds = value;
                    NotifyChange();
                }
            }
        }

        #region last recently used
        /// <summary>
        /// Built once on first access from the stored settings, with an empty array when none are
        /// stored and MAX_RU_ITEMS as the second argument. Being static, it is not cleared by
        /// Reset.
        /// </summary>
        internal static RecentlyUsedLogic<int> RecentlyUsedFeatureTypeIds
        {
            get
            {
                return m_RecentlyUsedFeatureTypeIds ?? (m_RecentlyUsedFeatureTypeIds =
                  new RecentlyUsedLogic<int>(Settings.Default.RuFeatureTypesAlignmentDesign ?? m_EmptyIdList, MAX_RU_ITEMS));
            }
        }

        /// <summary>
        /// Adds to the shared list, then writes the whole list back to the settings and saves them
        /// on each call, so the list survives restarts.
        /// </summary>
        internal static void AddRecentlyUsedFeatureTypeId(int id)
        {
            RecentlyUsedFeatureTypeIds.Add(id);

            Settings.Default.RuFeatureTypesAlignmentDesign = RecentlyUsedFeatureTypeIds.ToArray();
            Settings.Default.Save();
        }


        private static RecentlyUsedLogic<int> m_RecentlyUsedFeatureTypeIds = null;
        private const int MAX_RU_ITEMS = 6;

        #endregion

        ConversionFileToolOptions IConversionFileContainer.ConversionFileToolOptions => ConversionFiles;

        /// <summary>
        /// Hands out the array itself as an ICollection; arrays are fixed size, so Add or Remove
        /// through this view throw NotSupportedException.
        /// </summary>
        ICollection<int> IFeatureTypeToolOptions.PossibleFeatureTypeIds => m_PossibleFeatureTypeIds;
        Int32 IFeatureTypeToolOptions.SelectedFeatureType
        {
            get { return OutFeatureTypeID; }
            set { OutFeatureTypeID = value; }
        }

        public QuadriModel CurrentModel { get; set; }

        ICollection<Int32> IFeatureTypeToolOptions.RecentlyUsedFeatureTypeIds
        {
            get { return RecentlyUsedFeatureTypeIds; }
        }

        Boolean IFeatureTypeToolOptions.ReadOnly
        {
            get { return !AllowToSetFeatureType; }
        }

        string IFeatureTypeToolOptions.EmptyText
        {
            get { return RibbonResources.AlignmentResultFeatureTypeEmptyText; }
        }

        public AlignmentTaskSerializer.CreationModes CreationMode
        {
            get { return m_CreationMode; }
            set
            {
                if (value != m_CreationMode)
                {
                    m_CreationMode = value;
                    NotifyChange();
                }
            }
        }

        public string FeatureTemplateFile { get; set; }

        private AlignmentToolModes m_ToolMode = AlignmentToolModes.Invalid;
        public AlignmentToolModes ToolMode
        {
            get { return m_ToolMode; }
            set
            {
                if (value != m_ToolMode)
                {
                    m_ToolMode = value;
                    NotifyChange();
                }
            }
        }

        public string Phase { get; set; }

        internal Template UpgradingTemplate { get; set; }

        /// <summary>
        /// Copies the ids rather than keeping the caller's set, so later changes to that set do not
        /// reach this object; null means empty. With the set holding {3, 5}, passing {5, 3} returns
        /// at SetEquals without notification, while passing {5} clears, refills and notifies.
        /// </summary>
        public void AssignNetworkFeaturesToBeCopied(HashSet<int> value)
        {
            if (value == null)
            {
                if (NetworkFeaturesToBeCopied.Count <= 0) return;

                NetworkFeaturesToBeCopied.Clear();
                NotifyChange();
            }
            else
            {
                if (NetworkFeaturesToBeCopied.SetEquals(value)) return;

                NetworkFeaturesToBeCopied.Clear();
                NetworkFeaturesToBeCopied.UnionWith(value);
                NotifyChange();
            }
        }
    }
}
