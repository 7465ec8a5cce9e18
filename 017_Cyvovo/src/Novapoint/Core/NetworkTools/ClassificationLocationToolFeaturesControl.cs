/*
 * Builds a ribbon chunk for a classification location tool with two buttons. The standard-features
 * button calls the tool directly. The customized-features button holds a gallery of location
 * features. The gallery is rebuilt from the active model's classification config whenever the tool
 * is activated or its options change. It gets one gallery button per configured location feature
 * whose feature type exists in the project. Clicking a gallery button passes the feature stored in
 * its Tag to the tool.
 */
using System;
using System.Drawing;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class ClassificationLocationToolFeaturesControl : RibbonToolOptionsControl
    {
        private UiRibbonButton m_btnStandardFeatures;
        /// <summary>
        /// Child of the customized-features button; its items are thrown away and recreated on
        /// every refresh, so it keeps nothing between refreshes.
        /// </summary>
        private UiRibbonGallery m_btnCustomizedFeaturesGallery;
        private UiRibbonButton m_btnCustomizedFeatures;

        public ClassificationLocationToolFeaturesControl()
        {
            // The chunk lays its items out horizontally; the customized button is added to it
            // before the standard one.
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.ClassificationLocationToolFeatures_Text)
            {
                LayoutDirection = UiLayoutDirection.HorizontalTopToBottom,
                ItemSpacing = 4,
                Visible = true
            };

            m_btnCustomizedFeaturesGallery = new UiRibbonGallery(RibbonResources.ClassificationLocationToolStandardFeaturesButton_Text)
            {
                LayoutDirection = UiLayoutDirection.VerticalLeftToRight,
                ViewportSize = new Size(130, 150),
                LabelAlignment = UiLabelAlignment.AboveImage,
            };

            m_btnCustomizedFeatures = new UiRibbonButton()
            {
                Text = RibbonResources.ClassificationLocationToolCustomizedFeaturesButton_Text,
                Image = RibbonResources.CustomizedClassification1_32,
                TextContentRelation = UiTextContentRelation.AboveImage,
                SuperToolTip = new SuperToolTip(RibbonResources.ClassificationLocationToolCustomizedFeaturesButton_Text, RibbonResources.ClassificationLocationToolCustomizedFeaturesButton_Desc)
            };
            
            m_btnStandardFeatures = new UiRibbonButton()
            {
                Text = RibbonResources.ClassificationLocationToolStandardFeaturesButton_Text,
                Image = RibbonResources.StandardClassification1_32,
                TextContentRelation = UiTextContentRelation.AboveImage,
                SuperToolTip = new SuperToolTip(RibbonResources.ClassificationLocationToolStandardFeaturesButton_Text, RibbonResources.ClassificationLocationToolStandardFeaturesButton_Desc)
            };

            // Only the standard button gets a click handler here; the gallery's own buttons are
            // wired one by one in RefeshUI.
            m_btnCustomizedFeatures.RibbonChunkItems.Add(m_btnCustomizedFeaturesGallery);
            m_btnStandardFeatures.Clicked += OnCreateStandardFeature;
            RibbonChunkItem.RibbonChunkItems.Add(m_btnCustomizedFeatures);
            RibbonChunkItem.RibbonChunkItems.Add(m_btnStandardFeatures);
        }

        private void OnCustomizedFeatures(object sender, EventArgs e)
        {
            // Clicks from any sender that is not a gallery button are ignored; Tag is then cast
            // directly, so a gallery button whose Tag is not a ClassificationLocationFeature would
            // throw.
            if (!(sender is UiRibbonGalleryButton button))
            {
                return;
            }

            var newLocationFeature = (ClassificationLocationFeature)button.Tag;
            Tool.ApplyNewLocationFeature(newLocationFeature);
        }

        public override Type ToolOptionsType => typeof(ClassificationLocationToolOptions);

        public override void OnToolActivated()
        {
            base.OnToolActivated();
            // Refreshing on activation makes the enabled states and the gallery match the model
            // active at that moment.
            RefeshUI();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            RefeshUI();                
        }

        private void RefeshUI()
        {
            // Enabled states are read from the tool again on every refresh rather than cached.
            m_btnCustomizedFeatures.Enabled = Tool.CanCustomizedFeatures();
            // Clearing first keeps repeated refreshes from adding duplicate entries; with no
            // config the gallery stays empty.
            m_btnCustomizedFeaturesGallery.RibbonChunkItems.Clear();
            m_btnStandardFeatures.Enabled = Tool.CanStandardFeatures();

            var model =  Binder.Current.ActiveModel;
            var config = ClassificationConfig.GetConfig(model);
            if (config != null)
            {
                var featureTypes = model.Project.FeatureTypes;
                foreach (var locationFeature in config.LocationFeatures)
                {
                    // Location features whose FeatureTypeId is not among the project's feature
                    // types are skipped; a config with ids 5 and 9 where only 5 exists yields one
                    // button.
                    if (featureTypes.TryGetValue(locationFeature.FeatureTypeId, out QuadriFeatureTypeItem type))
                    {
                        // A new GUID gives each button a distinct identifier on every rebuild,
                        // while the feature type's name labels it.
                        var button = new UiRibbonGalleryButton(type.Name, Guid.NewGuid().ToString())
                        {
                            LabelAlignment = UiLabelAlignment.AboveImage,
                            Stretch = true,
                            SuperToolTip = new SuperToolTip(type.Name, type.Description),
                            Tag = locationFeature
                        };
                        button.Clicked += OnCustomizedFeatures;
                        m_btnCustomizedFeaturesGallery.RibbonChunkItems.Add(button);
                    }
                }
            }
        }

        private void OnCreateStandardFeature(object sender, EventArgs e)
        {
            Tool.StandardFeatures();
        }

        /// <summary>
        /// Casts the base options to the concrete type; options of any other type throw
        /// InvalidCastException.
        /// </summary>
        public ClassificationLocationToolOptions Options => (ClassificationLocationToolOptions)base.Options;

        /// <summary>
        /// Same cast for the tool; every Tool call above depends on it succeeding.
        /// </summary>
        public ClassificationLocationTool Tool => (ClassificationLocationTool)base.Tool;
    }
}
