/*
 * Looks up a status icon image for an object item from its server state. All instances share one
 * static key-to-image dictionary, which the constructor fills once; creating the shared instance
 * Ins does this when the type initializes. GetImage first stores the object in the static
 * m_ObjectItem field. SecondaryImageKey then reads that field to find the item's state, and
 * GetSecondaryImageKeyForObject turns the state into an image key. A key for an object outside the
 * active model gets a suffix, and since no registered key ends with that suffix, the lookup
 * returns null for such objects.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// Holds the images for the object states, the ImageKeys, and contains a method to get an Image for a Object
    /// </summary>
    public class ObjectStateManager
    {
        /// <summary>
        /// Object being resolved. GetImage sets it, and SecondaryImageKey and IsPartOfActiveModel
        /// read it, so both properties reflect the last object passed to GetImage.
        /// </summary>
        static Cyvovo.Core.Model.IObjectItem m_ObjectItem;

        /// <summary>
        /// Static, so it is shared by every instance; RegisterImages fills it and GetImage reads
        /// it.
        /// </summary>
        static readonly Dictionary<string, Image> m_KeyImageMap = new Dictionary<string, Image>();

        /// <summary>
        /// Added to the key of an object outside the active model. None of the registered keys ends
        /// with it, so such objects get no image.
        /// </summary>
        static string InactiveImageKeyEnding = ".";

        public const string IkFeatureDefault = "Feature_Default";
        public const string IkFeatureDefaultServer = "Feature_Default_Server";
        public const string IkFeatureModified = "Feature_Modified";
        public const string IkFeatureNew = "Feature_New";
        public const string IkFeatureReadOnly = "Feature_ReadOnly";
        public const string IkFeatureError = "Feature_Error";
        public const string IkNetworksNode = "Networks_Node";
        public const string IkNetworksLink = "Networks_Link";
        public const string IkNetworksDetailedLink = "DetailedLink";
        public const string IkNetworksLinkPart = "Networks_LinkPart";
        public const string IkFeatureOverlayOutside = "Overlay_Outside";
        public const string IkFeatureOverlayHistoric = "Overlay_State_Historic";
        public const string IkFeatureOverlayHistoricChildren = "Overlay_State_HistoricChildren";

        /// <summary>
        /// Shared instance.
        /// </summary>
        public static ObjectStateManager Ins = new ObjectStateManager();

        /// <summary>
        /// Create new instance
        /// </summary>
        public ObjectStateManager()
        {
            RegisterImages();
        }

        /// <summary>
        /// Register images resource to the image map
        /// </summary>
        void RegisterImages()
        {
            // Later instances find the map already filled and skip this block. Without the guard,
            // Dictionary.Add would throw on the duplicate keys.
            if (m_KeyImageMap.Count == 0)
            {
                m_KeyImageMap.Add(IkFeatureDefault, ConfigurationResources.feature_instance_16);
                m_KeyImageMap.Add(IkFeatureDefaultServer, ConfigurationResources.StatusReserved);
                m_KeyImageMap.Add(IkFeatureModified, ConfigurationResources.StatusModified);
                m_KeyImageMap.Add(IkFeatureNew, ConfigurationResources.StatusAdded);
                m_KeyImageMap.Add(IkFeatureReadOnly, ConfigurationResources.StatusReadOnly);
                m_KeyImageMap.Add(IkFeatureError, ConfigurationResources.feature_error_16);
                m_KeyImageMap.Add(IkNetworksNode, ConfigurationResources.Networks_Node_16);
                m_KeyImageMap.Add(IkNetworksLink, ConfigurationResources.Networks_Link_16);
                m_KeyImageMap.Add(IkNetworksDetailedLink, ConfigurationResources.Networks_DetailedLink_16);
                m_KeyImageMap.Add(IkNetworksLinkPart, ConfigurationResources.Networks_LinkPart_16);
                m_KeyImageMap.Add(IkFeatureOverlayOutside, ConfigurationResources.Overlay_State_Outside);
                m_KeyImageMap.Add(IkFeatureOverlayHistoric, ConfigurationResources.Overlay_State_Historic);
                m_KeyImageMap.Add(IkFeatureOverlayHistoricChildren, ConfigurationResources.Overlay_State_HistoricChildren);
            }
        }

        /// <summary>
        /// Secondary Image key
        /// </summary>
        public static string SecondaryImageKey
        {
            get
            {
                // The object is tested as a feature item, then a network element, then a reference
                // link part, and the first live match supplies the state. A dead or unknown object
                // gives an empty key, which matches no image.
                QuadriFeatureItem feature = m_ObjectItem as QuadriFeatureItem;
                if (feature != null && feature.IsAlive)
                    return GetSecondaryImageKeyForObject(feature.FeatureState);
                else
                {
                    QuadriNetElementItem network = m_ObjectItem as QuadriNetElementItem;
                    if (network != null && network.IsAlive)
                        return GetSecondaryImageKeyForObject(network.NetElementState);
                    else
                    {
                        QuadriRefLinkPart link = m_ObjectItem as QuadriRefLinkPart;
                        if (link != null && link.IsAlive)
                            return GetSecondaryImageKeyForObject(link.ServerState);
                        else
                            return string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// Only the five state keys come from here; the error, network and overlay keys are never
        /// produced by this mapping. An unlisted state yields an empty key.
        /// </summary>
        private static string GetSecondaryImageKeyForObject(QuadriItemServerState state)
        {
            string ik;
            switch (state)
            {
                case QuadriItemServerState.New:
                    ik = IkFeatureNew; break;
                case QuadriItemServerState.Modified:
                    ik = IkFeatureModified; break;
                case QuadriItemServerState.DefaultServer:
                    ik = IkFeatureDefaultServer; break;
                case QuadriItemServerState.Default:
                    ik = IkFeatureDefault; break;
                case QuadriItemServerState.ReadOnly:
                    ik = IkFeatureReadOnly; break;
                default:
                    ik = string.Empty; break;
            }

            // Example: a Modified item from another model gives "Feature_Modified" plus the
            // suffix, which is not in the map, so GetImage returns null.
            if (!string.IsNullOrEmpty(ik) && !IsPartOfActiveModel)
            {
                ik = ik + InactiveImageKeyEnding;
            }
            return ik;
        }


        private static bool IsPartOfActiveModel
        {
            get
            {
                // An object that is not a QuadriBaseObjectItem counts as outside the active model,
                // so its key also gets the suffix.
                QuadriBaseObjectItem qObj = m_ObjectItem as QuadriBaseObjectItem;
                if (qObj != null)
                {
                    return qObj.Model == Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel;
                }
                return false;
            }
        }

        /// <summary>
        /// Get specified image for the object.
        /// Or NULL if there is no specific image.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>Image</returns>
        public Image GetImage(Cyvovo.Core.Model.IObjectItem obj)
        {
            if (obj != null)
            {
                // This must be set before SecondaryImageKey is read, because the property works
                // only from this field.
                m_ObjectItem = obj;
                string imageKey = SecondaryImageKey;
                Image image = null;
                // TryGetValue leaves image null when the key is missing, including the empty key.
                m_KeyImageMap.TryGetValue(imageKey, out image);
                return image;
            }
            return null;
        }

    }

}
