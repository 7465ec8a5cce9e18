/*
 * Holds the state of the CRS sub tool: the temporary transform model, the model whose X and Y are
 * switched, the input and target CRS, the stored coordinate operation and mapped feature ids, and
 * several status flags. Most flag setters call NotifyChange so that listeners on the options see
 * the change, and the Models collection forwards its own change events the same way. Preview and
 * zoom requests are passed on to the PreViewControl instance, and previewing happens only when the
 * transform model holds elements. Reset clears everything, while ResetOptionsForReRead keeps
 * ReadyToSwitch and HasUserDefinedCrs, so reading the data again does not lose the user's CRS
 * choice.
 */
using System.Collections.Generic;
using Cyvovo.Core.Collections;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;


namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Stores data related to the CRS sub tool.
    /// </summary>
    public class AssignCrsToolOptions : ToolOptions
    {
        private bool m_ReadyToSwitch;
        private bool m_SwitchMark;
        public bool m_TransformationCompleted;

        private Cyvovo.Core.CoordinateOperations.ICrsData m_InputCrs;
        private bool m_CanChangeCrs;
        private bool m_HasUserDefinedCrs;
        private bool m_IsChanged;
        private QuadriFeatureIdList m_trasformMappedFeatureIdList;
        private CoordinateOperation m_projectedCoordinateOperation;


        private ObservableCollection<ObjectModel> m_Models = new ObservableCollection<ObjectModel>();
        private ObservableCollection<string> m_Filenames = new ObservableCollection<string>();

        /// <summary>
        /// Creates a new instance of AssignCrsToolOptions.
        /// </summary>
        public AssignCrsToolOptions()
        {
            TransformModel = null;
            SwitchModel = null;
            TransformationFailed = false;
            // Any change to Models raises NotifyChange through ModelsChanged, so listeners on
            // these options also see models being added or removed.
            m_Models.Changed += ModelsChanged;
        }

        /// <summary>
        /// Resets crs options.
        /// </summary>
        public override void Reset()
        {
            // Clears all transformation state, including the user-defined CRS flag;
            // ResetOptionsForReRead below is the same minus ReadyToSwitch and HasUserDefinedCrs.
            ReadyToSwitch = false;
            TransformationCompleted = false;
            SwitchMark = false;
            m_HasUserDefinedCrs = false;
            m_TransformationCompleted = false;
            m_IsChanged = false;
            m_projectedCoordinateOperation = null;
            m_trasformMappedFeatureIdList = null;
        }

        /// <summary>
        /// Resets fields of CRS options.
        /// </summary>
        public void ResetOptionsForReRead()
        {
            TransformationCompleted = false;            
            SwitchMark = false;
            m_TransformationCompleted = false;
            m_IsChanged = false;
            m_projectedCoordinateOperation = null;
            m_trasformMappedFeatureIdList = null;
        }

        /// <summary>
        /// Removes the temporary transform model from the current binder's models before disposing
        /// it, then clears both model references so later preview calls find no TransformModel.
        /// </summary>
        public void CleanupModel()
        {
            if ( TransformModel != null )
            {
                Novapoint.CurrentBinder.Models.Remove( TransformModel );
                TransformModel.Dispose();
                TransformModel = null;
            }

            SwitchModel = null;
        }

        public System.Collections.ObjectModel.Collection<ObjectModel> Models => m_Models;

        public System.Collections.ObjectModel.Collection<string> Filenames => m_Filenames;

        private void ModelsChanged( object sender, ObservableCollectionEventArgs<ObjectModel> e )
        {
            NotifyChange();
        }

        public QuadriModel TransformModel { get; set; }

        public QuadriModel SwitchModel { get; set; }

        public bool ReadyToSwitch
        {
            get
            {
                return m_ReadyToSwitch;
            }
            set
            {
                // Notifies only on a real change, so setting the same value twice raises no event.
                if ( value == m_ReadyToSwitch ) { return; }
                m_ReadyToSwitch = value;
                NotifyChange();
            }
        }

        public bool SwitchMark
        {
            get
            {
                return m_SwitchMark;
            }
            set
            {
                if ( value == m_SwitchMark ) { return; }
                m_SwitchMark = value;
                NotifyChange();
            }
        }

        public bool TransformationCompleted
        {
            get
            { 
                return m_TransformationCompleted;                
            }
            set 
            {
                // Unlike the other flags, this notifies on every assignment of true, even when the
                // value is already true, and never when it is set to false.
                if (value != m_TransformationCompleted)
                {
                    m_TransformationCompleted = value;
                }
                if (m_TransformationCompleted)
                {
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Plain storage with no notification; only Reset clears it.
        /// </summary>
        public bool HasUserDefinedCrs
        {
            get
            {
                return m_HasUserDefinedCrs;
            }
            set
            {
                m_HasUserDefinedCrs = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                return m_IsChanged;
            }
            set
            {
                m_IsChanged = value;
                // Every assignment of true notifies, even when the value is unchanged; setting
                // false is silent.
                if(m_IsChanged)
                {
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The three overloads differ only in what they pass on: no queries or drawing rule becomes
        /// null and an empty string. All of them do nothing when isElementsInModel is false.
        /// </summary>
        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries, string drawingRule)
        {
            if(isElementsInModel())
            {
                PreviewFeaturesInTransformedModel(queries, drawingRule);
            }
        }

        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries)
        {
            if (isElementsInModel())
            {
                PreviewFeaturesInTransformedModel(queries, string.Empty);
            }
        }

        public void PreviewFeaturesIfAvailable()
        {
            if (isElementsInModel())
            {
                PreviewFeaturesInTransformedModel(null,string.Empty);
            }
        }

        private void PreviewFeaturesInTransformedModel(IEnumerable<IQuery> queries, string drawingRule)
        {
            var model = TransformModel;
            PreViewControl control = PreViewControl.getInstance();
            control.OpenWindowForTransformed(model, queries, drawingRule);
        }

        public void ZoomExtentsConvertedPreview()
        {
            PreViewControl control = PreViewControl.getInstance();
            control.ZoomExtentsConvertedPreview();
        }

        public void ZoomExtentsActiveWindow()
        {
            PreViewControl control = PreViewControl.getInstance();
            control.ZoomExtentsActiveWindow();
        }

        /// <summary>
        /// True only when a transform model exists and holds at least one feature, net element or
        /// network node.
        /// </summary>
        private bool isElementsInModel()
        {
            return TransformModel != null && ( TransformModel.Project.GetFeatureCount() > 0 || TransformModel.Project.GetNetElementCount() > 0 || TransformModel.Project.GetNetworkNodeCount() > 0 );
        }
        public ICrsData ToCrs { get; set; }

        public bool TransformationFailed { get; set; }

        public bool CanChangeCrs {
            get => m_CanChangeCrs;
            set {
                if (m_CanChangeCrs == value)
                    return;

                m_CanChangeCrs = value;
                NotifyChange();
            }
        }
        public ICrsData InputCrs {
            get => m_InputCrs;
            set {
                // The first non-null assignment is always stored and notified; after that, a value
                // that IsEqual reports as the same CRS is ignored.
                if (m_InputCrs == null && value != null) {
                    m_InputCrs = value;
                    NotifyChange();
                    return;
                }
                if (m_InputCrs.IsEqual(value)) return;

                m_InputCrs = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Plain storage; both Reset and ResetOptionsForReRead clear it to null.
        /// </summary>
        public CoordinateOperation ProjectedCoordinateOperation
        {
            get => m_projectedCoordinateOperation; 
            set  =>m_projectedCoordinateOperation = value;
        }

        public QuadriFeatureIdList TrasformMappedFeatureIdList
        {
            get => m_trasformMappedFeatureIdList; 
            set 
            {
                  m_trasformMappedFeatureIdList = value;
            }
        }
    }
}
