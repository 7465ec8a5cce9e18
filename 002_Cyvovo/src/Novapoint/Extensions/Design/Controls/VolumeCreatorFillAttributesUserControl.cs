/*
 * Shows the fill feature type, purpose and material choices for a volume creator page and writes
 * the chosen codes back into the shared VolumeCreatorToolOptions. The constructor loads feature
 * types from a VolumeCreatorFillAttributesGenerator built on the current model, restores the saved
 * selection and hosts a GenericAttributesCtrl for generic attributes. Setting the feature type
 * text fires TextChanged, which refills the purpose and material lists and keeps their
 * name-to-code dictionaries in the combo boxes' Tag properties. Save reads those Tags to turn the
 * displayed names back into integer codes, so it relies on that handler having run for a known
 * feature type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Tools.Controls;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Beldalio.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
      /// <summary>
      /// Usercontrol for VolumeCreator page "Fill Attributes"
      /// </summary>
      public class VolumeCreatorFillAttributesUserControl : UserControl
      {
            /// <summary>
            /// VolumeCreatorFillAttributesUserControl constructor
            /// </summary>
            /// <param name="options">Tool options</param>
            public VolumeCreatorFillAttributesUserControl(VolumeCreatorToolOptions options)
            {
                  InitializeComponent();

                  m_Options = options;

                  // The generator must exist before InitialFeatureTypeComboBox runs, because that
                  // method takes its feature type dictionary from it.
                  m_AttributeGenerator = new VolumeCreatorFillAttributesGenerator(m_Options.CurrentModel);

                  InitialFeatureTypeComboBox();

                  TypeOfFillHeaderLabel.Text = Properties.Resources.VolumeCreatorFillPageFeatureTypeAndAttributesCaption;
                  FeatureTypeLabel.Text = Properties.Resources.VolumeCreatorCutAttributePageTypeFeatureTypeColumnHeader;
                  FillPurposeCaptionLabel.Text = Properties.Resources.VolumeCreatorFillPagePurposColumnCaption;
                  MaterailLabel.Text = Properties.Resources.VolumeCreatorFillPageMaterialColumnCaption;

                  GenericAttributesHeaderLabel.Text = Properties.Resources.VolumeCreatorCutPageGenericAttributesHeaderCaption;

                  // Initialize Generic atrribute control
                  m_GenericAttributesCtrl = new GenericAttributesCtrl(m_Options.FillSpatialOptions.GenericAttributeOptions.GenericPropertyItems);

                  // Placed at row 4, below the generic-attributes header in row 2.
                  MainTableLayout.Controls.Add(m_GenericAttributesCtrl, 0, 4);
                  m_GenericAttributesCtrl.Dock = DockStyle.Fill;
                  m_GenericAttributesCtrl.Show();

                  // OnChange events in comboboxes
                  FeatureTypeComboBox.TextChanged += FeatureTypeComboBox_TextChanged;

                  // The handler is subscribed above before any Text is set, so assigning
                  // FeatureTypeComboBox.Text here fills the purpose and material lists and their
                  // Tags. Only then can the two Text assignments below find matching items.
                  if (m_FillFeatureTypes.Values.Where(t => t.FeatureTypeId == m_Options.FillFeatureType).FirstOrDefault() != null)
                  {
                        // The dictionary is indexed by FillFeatureType after matching on
                        // FeatureTypeId, so entries are expected to be keyed by their own
                        // FeatureTypeId.
                        FeatureTypeComboBox.Text = m_FillFeatureTypes[m_Options.FillFeatureType].FeatureTypeName;
                        FeatureTypeComboBox.Tag = m_FillFeatureTypes[m_Options.FillFeatureType];


                        Dictionary<string, int> purposes = m_FillFeatureTypes[m_Options.FillFeatureType].Purposes;

                        // Purposes map display name to code, so the saved code needs a reverse
                        // lookup. ContainsValue guards it so the Key read below is never null. If
                        // two names share a code, the first one enumerated is shown.
                        if (purposes.ContainsValue(m_Options.FillPurpose))
                        {
                              PurposeComboBox.Text = purposes.Where(p => p.Value == m_Options.FillPurpose).FirstOrDefault().Key;
                        }

                        Dictionary<string, int> materials = m_FillFeatureTypes[m_Options.FillFeatureType].Materials;
                        // Same reverse lookup as for purposes, from saved material code to display
                        // name.
                        if (materials.ContainsValue(m_Options.FillMaterial))
                        {
                              MaterialComboBox.Text = materials.Where(p => p.Value == m_Options.FillMaterial).FirstOrDefault().Key;
                        }
                  }
            }

            /// <summary>
            /// Fill the purpose and material comboboxes for the selected feature type
            /// </summary>
            /// <param name="sender">Sender</param>
            /// <param name="e">Event arguments</param>
            private void FeatureTypeComboBox_TextChanged(object sender, EventArgs e)
            {
                  PurposeComboBox.Items.Clear();
                  MaterialComboBox.Items.Clear();
                  // Matches by display name. Empty or unknown text leaves Tag null, and the
                  // purpose and material lists stay empty.
                  FeatureTypeComboBox.Tag = m_FillFeatureTypes.Values.Where(t => t.FeatureTypeName == FeatureTypeComboBox.Text).FirstOrDefault();

                  if (FeatureTypeComboBox.Tag != null)
                  {
                        FillResultFeature productResultFeature = FeatureTypeComboBox.Tag as FillResultFeature;


                        if (productResultFeature != null)
                        {
                              PurposeComboBox.Items.AddRange(productResultFeature.Purposes.Keys.ToArray());
                              MaterialComboBox.Items.AddRange(productResultFeature.Materials.Keys.ToArray());
                              // The dictionaries stored here are what Save uses to map the
                              // selected names back to codes.
                              PurposeComboBox.Tag = productResultFeature.Purposes;
                              MaterialComboBox.Tag = productResultFeature.Materials;

                              // Setting index 0 on an empty list throws
                              // ArgumentOutOfRangeException, so each feature type needs at least
                              // one purpose and one material.
                              PurposeComboBox.SelectedIndex = 0;
                              MaterialComboBox.SelectedIndex = 0;
                        }
                  }
            }

            /// <summary>
            /// Initial the Fill FeatureType ComboBox
            /// </summary>
            private void InitialFeatureTypeComboBox()
            {
                  // Replaces the empty dictionary created by the field initializer with the
                  // generator's feature types, keyed by an int.
                  m_FillFeatureTypes = m_AttributeGenerator.FillFeatureTyes;

                  FeatureTypeComboBox.Items.Clear();
                  FeatureTypeComboBox.Items.AddRange(m_FillFeatureTypes.Values.Select(t => t.FeatureTypeName).ToArray());
                  // The user cannot change the feature type. It is set only from the saved options
                  // in the constructor.
                  FeatureTypeComboBox.Enabled = false;
            }


            /// <summary>
            /// Save from User Interface to VolumeCreatorToolOptions 
            /// </summary>
            public void Save()
            {
                  // Throws NullReferenceException if no feature type was matched, since Tag stays
                  // null. Throws KeyNotFoundException if the text is not one of the listed names.
                  Dictionary<string, int> purposes = (Dictionary<string, int>)PurposeComboBox.Tag;
                  m_Options.FillPurpose = purposes[PurposeComboBox.Text];

                  Dictionary<string, int> materials = (Dictionary<string, int>)MaterialComboBox.Tag;
                  m_Options.FillMaterial = materials[MaterialComboBox.Text];

                  // The generic attribute control writes its own values into the same options
                  // object.
                  m_GenericAttributesCtrl.UpdateOptions(m_Options.FillSpatialOptions.GenericAttributeOptions);
            }



            #region Windows Form Designer generated code


            /// <summary>
            /// Close controls when dialog is disposed.
            /// </summary>
            [SuppressMessage("Microsoft.Usage", "CA1806", MessageId = "Cyvovo.Novapoint.Extensions.Design.Misc.FillResultFeature")]
            [SuppressMessage("Microsoft.Usage", "CA1806", MessageId = "Cyvovo.Novapoint.Extensions.Design.Misc.VolumeCreatorFillAttributesGenerator")]
            [SuppressMessage("Microsoft.Maintainability", "CA1502")]
            protected override void Dispose(bool disposing)
            {
                  if (disposing && (components != null))
                  {
                        components.Dispose();
                  }
                  base.Dispose(disposing);
            }

            /// <summary>
            /// Initialize form controls etc.
            /// </summary>
            private void InitializeComponent()
            {
                  this.GenericAttributesHeaderLabel = new System.Windows.Forms.Label();
                  this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
                  this.FeatureTypeLabel = new System.Windows.Forms.Label();
                  this.FillPurposeCaptionLabel = new System.Windows.Forms.Label();
                  this.MaterailLabel = new System.Windows.Forms.Label();
                  this.PurposeComboBox = new System.Windows.Forms.ComboBox();
                  this.FeatureTypeComboBox = new System.Windows.Forms.ComboBox();
                  this.MaterialComboBox = new System.Windows.Forms.ComboBox();
                  this.TypeOfFillHeaderLabel = new System.Windows.Forms.Label();
                  this.MainTableLayout = new System.Windows.Forms.TableLayoutPanel();
                  this.tableLayoutPanel2.SuspendLayout();
                  this.MainTableLayout.SuspendLayout();
                  this.SuspendLayout();
                  // 
                  // GenericAttributesHeaderLabel
                  // 
                  this.GenericAttributesHeaderLabel.AutoSize = true;
                  this.GenericAttributesHeaderLabel.BackColor = System.Drawing.SystemColors.InactiveBorder;
                  this.GenericAttributesHeaderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                  this.GenericAttributesHeaderLabel.Location = new System.Drawing.Point(6, 146);
                  this.GenericAttributesHeaderLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                  this.GenericAttributesHeaderLabel.Name = "GenericAttributesHeaderLabel";
                  this.GenericAttributesHeaderLabel.Size = new System.Drawing.Size(318, 26);
                  this.GenericAttributesHeaderLabel.TabIndex = 3;
                  this.GenericAttributesHeaderLabel.Text = "GenericAttributesHeaderLabel";
                  this.GenericAttributesHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                  // 
                  // tableLayoutPanel2
                  // 
                  this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.tableLayoutPanel2.AutoSize = true;
                  this.tableLayoutPanel2.BackColor = System.Drawing.SystemColors.ButtonFace;
                  this.tableLayoutPanel2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
                  this.tableLayoutPanel2.ColumnCount = 3;
                  this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                  this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                  this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                  this.tableLayoutPanel2.Controls.Add(this.FeatureTypeLabel, 0, 0);
                  this.tableLayoutPanel2.Controls.Add(this.FillPurposeCaptionLabel, 1, 0);
                  this.tableLayoutPanel2.Controls.Add(this.MaterailLabel, 2, 0);
                  this.tableLayoutPanel2.Controls.Add(this.PurposeComboBox, 1, 1);
                  this.tableLayoutPanel2.Controls.Add(this.FeatureTypeComboBox, 0, 1);
                  this.tableLayoutPanel2.Controls.Add(this.MaterialComboBox, 2, 1);
                  this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 32);
                  this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(6);
                  this.tableLayoutPanel2.Name = "tableLayoutPanel2";
                  this.tableLayoutPanel2.RowCount = 2;
                  this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.57426F));
                  this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.42574F));
                  this.tableLayoutPanel2.Size = new System.Drawing.Size(1224, 108);
                  this.tableLayoutPanel2.TabIndex = 1;
                  // 
                  // FeatureTypeLabel
                  // 
                  this.FeatureTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.FeatureTypeLabel.Location = new System.Drawing.Point(8, 2);
                  this.FeatureTypeLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                  this.FeatureTypeLabel.Name = "FeatureTypeLabel";
                  this.FeatureTypeLabel.Size = new System.Drawing.Size(352, 43);
                  this.FeatureTypeLabel.TabIndex = 0;
                  this.FeatureTypeLabel.Text = "FeatureTypeLabel";
                  this.FeatureTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                  // 
                  // FillPurposeCaptionLabel
                  // 
                  this.FillPurposeCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.FillPurposeCaptionLabel.Location = new System.Drawing.Point(374, 2);
                  this.FillPurposeCaptionLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                  this.FillPurposeCaptionLabel.Name = "FillPurposeCaptionLabel";
                  this.FillPurposeCaptionLabel.Size = new System.Drawing.Size(413, 43);
                  this.FillPurposeCaptionLabel.TabIndex = 2;
                  this.FillPurposeCaptionLabel.Text = "FillPurposeCaptionLabel";
                  this.FillPurposeCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                  // 
                  // MaterailLabel
                  // 
                  this.MaterailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.MaterailLabel.Location = new System.Drawing.Point(801, 2);
                  this.MaterailLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                  this.MaterailLabel.Name = "MaterailLabel";
                  this.MaterailLabel.Size = new System.Drawing.Size(415, 43);
                  this.MaterailLabel.TabIndex = 1;
                  this.MaterailLabel.Text = "MaterailLabel";
                  this.MaterailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                  // 
                  // PurposeComboBox
                  // 
                  this.PurposeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.PurposeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                  this.PurposeComboBox.FormattingEnabled = true;
                  this.PurposeComboBox.Location = new System.Drawing.Point(374, 53);
                  this.PurposeComboBox.Margin = new System.Windows.Forms.Padding(6);
                  this.PurposeComboBox.Name = "PurposeComboBox";
                  this.PurposeComboBox.Size = new System.Drawing.Size(413, 33);
                  this.PurposeComboBox.TabIndex = 4;
                  // 
                  // FeatureTypeComboBox
                  // 
                  this.FeatureTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.FeatureTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                  this.FeatureTypeComboBox.FormattingEnabled = true;
                  this.FeatureTypeComboBox.Location = new System.Drawing.Point(8, 53);
                  this.FeatureTypeComboBox.Margin = new System.Windows.Forms.Padding(6);
                  this.FeatureTypeComboBox.Name = "FeatureTypeComboBox";
                  this.FeatureTypeComboBox.Size = new System.Drawing.Size(352, 33);
                  this.FeatureTypeComboBox.TabIndex = 3;
                  // 
                  // MaterialComboBox
                  // 
                  this.MaterialComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.MaterialComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                  this.MaterialComboBox.FormattingEnabled = true;
                  this.MaterialComboBox.Location = new System.Drawing.Point(801, 53);
                  this.MaterialComboBox.Margin = new System.Windows.Forms.Padding(6);
                  this.MaterialComboBox.Name = "MaterialComboBox";
                  this.MaterialComboBox.Size = new System.Drawing.Size(415, 33);
                  this.MaterialComboBox.TabIndex = 5;
                  // 
                  // TypeOfFillHeaderLabel
                  // 
                  this.TypeOfFillHeaderLabel.AutoSize = true;
                  this.TypeOfFillHeaderLabel.BackColor = System.Drawing.SystemColors.InactiveBorder;
                  this.TypeOfFillHeaderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                  this.TypeOfFillHeaderLabel.Location = new System.Drawing.Point(6, 0);
                  this.TypeOfFillHeaderLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                  this.TypeOfFillHeaderLabel.Name = "TypeOfFillHeaderLabel";
                  this.TypeOfFillHeaderLabel.Size = new System.Drawing.Size(241, 26);
                  this.TypeOfFillHeaderLabel.TabIndex = 2;
                  this.TypeOfFillHeaderLabel.Text = "TypeOfFillHeaderLabel";
                  this.TypeOfFillHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                  // 
                  // MainTableLayout
                  // 
                  this.MainTableLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                  this.MainTableLayout.ColumnCount = 1;
                  this.MainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                  this.MainTableLayout.Controls.Add(this.TypeOfFillHeaderLabel, 0, 0);
                  this.MainTableLayout.Controls.Add(this.GenericAttributesHeaderLabel, 0, 2);
                  this.MainTableLayout.Controls.Add(this.tableLayoutPanel2, 0, 1);
                  this.MainTableLayout.Location = new System.Drawing.Point(20, 20);
                  this.MainTableLayout.Margin = new System.Windows.Forms.Padding(6);
                  this.MainTableLayout.Name = "MainTableLayout";
                  this.MainTableLayout.RowCount = 3;
                  this.MainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
                  this.MainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
                  this.MainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
                  this.MainTableLayout.Size = new System.Drawing.Size(1236, 809);
                  this.MainTableLayout.TabIndex = 1;
                  // 
                  // VolumeCreatorFillAttributesUserControl
                  // 
                  this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
                  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                  this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                  this.Controls.Add(this.MainTableLayout);
                  this.Margin = new System.Windows.Forms.Padding(6);
                  this.Name = "VolumeCreatorFillAttributesUserControl";
                  this.Size = new System.Drawing.Size(1277, 853);
                  this.tableLayoutPanel2.ResumeLayout(false);
                  this.MainTableLayout.ResumeLayout(false);
                  this.MainTableLayout.PerformLayout();
                  this.ResumeLayout(false);

            }

            /// <summary>
            /// Container for components in form.
            /// </summary>
            private IContainer components = null;

            /// <summary>
            /// Header label for generic attributes
            /// </summary>
            private Label GenericAttributesHeaderLabel;
            /// <summary>
            /// Three-column grid, split 30/35/35 percent, with captions in row 0 and the feature
            /// type, purpose and material combo boxes in row 1.
            /// </summary>
            private TableLayoutPanel tableLayoutPanel2;
            private Label FeatureTypeLabel;
            private Label FillPurposeCaptionLabel;
            private Label MaterailLabel;
            private ComboBox PurposeComboBox;
            private ComboBox FeatureTypeComboBox;
            private ComboBox MaterialComboBox;
            private Label TypeOfFillHeaderLabel;
            /// <summary>
            /// Single-column layout: fill header in row 0, the caption grid in row 1, and the
            /// generic-attributes header in row 2.
            /// </summary>
            private TableLayoutPanel MainTableLayout;

            #endregion

            /// <summary>
            /// Shared options object. The constructor reads the saved selection from it, and Save
            /// writes the user's choices back into it.
            /// </summary>
            private VolumeCreatorToolOptions m_Options;
            /// <summary>
            /// Created once in the constructor from the fill generic attribute items and hosted in
            /// MainTableLayout.
            /// </summary>
            private readonly GenericAttributesCtrl m_GenericAttributesCtrl;

            private VolumeCreatorFillAttributesGenerator m_AttributeGenerator;
            /// <summary>
            /// Maps an int key to each fill feature type with its name, purposes and materials. It
            /// drives both the feature type list and the reverse lookups.
            /// </summary>
            Dictionary<int, FillResultFeature> m_FillFeatureTypes = new Dictionary<int, FillResultFeature>();

      }
}
