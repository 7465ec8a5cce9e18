/*
 * Edits the DWG export options of a tool through a ribbon panel. The panel has a draw-in-3D
 * checkbox, a color mode combo with an override color button, and a layer name schema combo with
 * an editor button. When options are attached or the tool is activated, OnTaskGuidChanged finds a
 * drawing rule, either from the active 2D window or from the selected task's stored properties,
 * and builds a layer table from it. UpdateNameSchema then fills the schema list, and UpdateUI
 * copies the option values into the controls. User edits go back through the handlers, which write
 * into Options.Options, and m_isUpdating stops the code's own control writes from starting further
 * refreshes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Core.Actions;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs.ResourceFiles;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using FieldCodeEditor = Cyvovo.Beldalio.Core.PresentAs.FieldCodeEditor;
using PublicDwgOptions = Cyvovo.Beldalio.Core.PresentAs.PublicDwgOptions;

namespace Cyvovo.Novapoint.Core.PresentAs {
  using GenericTaskSerializer = Cyvovo.Beldalio.Core.GenericTaskSerializer;
  public class PublicDwgOptionsRibbon : RibbonToolOptionsControl {
    /// <summary>
    /// Set while the code itself is pushing values into controls. UpdateUI, OnSelectSchema and
    /// OnTaskGuidChanged return at once while it is true, so selection changes caused by their own
    /// writes do not feed back. The constructor also holds it true while it builds the controls.
    /// </summary>
    bool m_isUpdating;

    UiRibbonCheckbox m_cbkDrawIn3D;
    UiRibbonComboBox m_cbColorSchema;
    UiRibbonButton m_btnGlobalColor;
    UiRibbonButton m_btnLayerMapping;
    UiRibbonComboBox m_cbLayerNameSchema;
    UiRibbonGalleryButton m_btnUseByLayerColor;
    UiRibbonGalleryButton m_btnUseGlobalColor;
    UiRibbonGalleryButton m_btnUseObjectColor;
    UiRibbonGalleryButton m_btnDefaultSchemaName;
    UiRibbonGalleryButton m_btnFieldCodeSchemaName;
    UiRibbonGalleryButton m_btnAttributeSchemaName;
    /// <summary>
    /// Built from the current drawing rule by OnTaskGuidChanged. It is null when no rule was found;
    /// UpdateUI then disables the schema combo and mapping button, and UpdateNameSchema lists only
    /// the three fixed schema entries.
    /// </summary>
    PresentAsLayerTable m_layerTable = null;
    /// <summary>
    /// Kept as one delegate instance so that OnOptionsRemoved can unsubscribe exactly the handler
    /// that OnOptionsSet subscribed.
    /// </summary>
    EventHandler m_taskIdChanged;
    DrawingRuleItem m_drawingRuleItem;
    /// <summary>
    /// Full path of the drawing rule file; OnEditLayerMapping saves edited layer mappings back to
    /// this file.
    /// </summary>
    String m_drawingRuleFile;
    public PublicDwgOptionsRibbon(): base() {
      m_isUpdating = true;
      m_layerTable = null;

      // A single ribbon chunk holds one horizontal strip of three vertical columns: the color and
      // 3D settings, the schema labels, and the schema button and combo.
      RibbonChunkItem = new UiRibbonChunk(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.Settings_Label) {
        ItemsLayout = UiItemsLayout.Triple
      };

      var headerStack = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal };
      RibbonChunkItem.RibbonChunkItems.Add(headerStack);

      UiStripLayout specialColumn = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemJustification = UiItemJustification.JustifyTop, ItemSpacing = 2 };
      headerStack.RibbonChunkItems.Add(specialColumn);
      m_cbkDrawIn3D = new UiRibbonCheckbox(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.DrawIn3D, "DrawIn3D");
      m_cbkDrawIn3D.Text = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.DrawIn3D;
      m_cbkDrawIn3D.Changed += OnDrawingIn3DChanged;
      specialColumn.RibbonChunkItems.Add(m_cbkDrawIn3D);

      // The IDs given to the color buttons below are the strings OnColorSchemaChanged compares
      // against. Any item that is neither by-layer nor global, which here means the object color
      // button, falls through to object color.
      m_cbColorSchema = new UiRibbonComboBox("ColorSchema");
      m_cbColorSchema.SelectedItemChanged += OnColorSchemaChanged;
      m_cbColorSchema.DropDownSize = new Size(150, 100);
      m_btnUseByLayerColor = new UiRibbonGalleryButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.UseByLayerColor, "UseByLayerColor");
      m_btnUseByLayerColor.Stretch = true;
      m_cbColorSchema.RibbonChunkItems.Add(m_btnUseByLayerColor);
      m_btnUseGlobalColor = new UiRibbonGalleryButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.UseGlobalColor, "UseGlobalColor");
      m_btnUseGlobalColor.Stretch = true;
      m_cbColorSchema.RibbonChunkItems.Add(m_btnUseGlobalColor);
      m_btnUseObjectColor = new UiRibbonGalleryButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.UseObjectColor, "UseObjectColor");
      m_btnUseObjectColor.Stretch = true;
      m_cbColorSchema.RibbonChunkItems.Add(m_btnUseObjectColor);
      specialColumn.RibbonChunkItems.Add(m_cbColorSchema);

      m_btnGlobalColor = new UiRibbonButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SetOverrideColor, "GlobalColor");
      m_btnGlobalColor.Text = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SetOverrideColor;
      m_btnGlobalColor.SuperToolTip =
        new SuperToolTip(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SetOverrideColor, Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SetOverrideColorDesc);
      m_btnGlobalColor.Clicked += OnSelectGlobalColor;
      m_btnGlobalColor.Padding = new Padding(10, 4, 0, 4);
      m_btnGlobalColor.SuperToolTip =
        new SuperToolTip(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SetOverrideColor, Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SetOverrideColorDesc);
      m_btnGlobalColor.SvgImage = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.DWGSetOverrideColor_svg;
      m_btnGlobalColor.SvgDisabledImage = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.DWGSetOverrideColor_inactive_svg;
      specialColumn.RibbonChunkItems.Add(m_btnGlobalColor);

      var nameSchemaColumn = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemJustification = UiItemJustification.JustifyTop, ItemSpacing = 2 };
      var labelColumn = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemJustification = UiItemJustification.JustifyLeft, ItemSpacing = 2 };
      headerStack.RibbonChunkItems.Add(nameSchemaColumn);
      headerStack.RibbonChunkItems.Add(labelColumn);

      var titleLabel = new UiRibbonLabel(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMapping);
      titleLabel.SuperToolTip =
        new SuperToolTip(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMappingTooltip, Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMappingDesc);
      titleLabel.LabelAlignment = UiLabelAlignment.Far;

      nameSchemaColumn.RibbonChunkItems.Add(titleLabel);

      m_btnLayerMapping = new UiRibbonButton(string.Empty, "LayerMapping");
      m_btnLayerMapping.SvgImage = ConfigurationResources.Settings_svg;

      m_btnLayerMapping.SuperToolTip =
        new SuperToolTip(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardSettingsTooltip, Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMappingSettingsDesc);
      m_btnLayerMapping.Clicked += OnEditLayerMapping;
      m_btnLayerMapping.SuperToolTip =
        new SuperToolTip(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardSettingsTooltip, Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMappingSettingsDesc);
      m_btnLayerMapping.ItemSpacing = 2;
      labelColumn.RibbonChunkItems.Add(m_btnLayerMapping);

      UiRibbonLabel selectLabel = new UiRibbonLabel(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.Select);
      selectLabel.SuperToolTip =
        new SuperToolTip(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMappingTooltip, Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.LayerStandardMappingDesc);
      nameSchemaColumn.RibbonChunkItems.Add(selectLabel);

      // Its items are not added here; UpdateNameSchema clears and refills this combo each time the
      // layer table is rebuilt.
      m_cbLayerNameSchema = new UiRibbonComboBox("LayerNameSchema");
      m_cbLayerNameSchema.DropDownSize = new Size(200, 300);
      m_cbLayerNameSchema.SelectedItemChanged += this.OnSelectSchema;
      labelColumn.RibbonChunkItems.Add(m_cbLayerNameSchema);

      // These three fixed schema entries have empty IDs and are identified by reference in
      // OnSelectSchema, OnEditLayerMapping and UpdateNameSchema.
      m_btnDefaultSchemaName = new UiRibbonGalleryButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.DefaultSchema, string.Empty);
      m_btnDefaultSchemaName.Stretch = true;
      m_btnFieldCodeSchemaName = new UiRibbonGalleryButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.FieldCodeSchema, string.Empty);
      m_btnFieldCodeSchemaName.Stretch = true;
      m_btnAttributeSchemaName = new UiRibbonGalleryButton(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.AttributeSchemaName, string.Empty);
      m_btnAttributeSchemaName.Stretch = true;

      // Brings both schema columns to three items each, the same count as the first column.
      nameSchemaColumn.RibbonChunkItems.Add(new UiRibbonLabel());
      labelColumn.RibbonChunkItems.Add(new UiRibbonLabel());

      m_isUpdating = false;
      // Assigned only after construction, so no task change is handled before the controls exist.
      m_taskIdChanged = OnTaskGuidChanged;
    }

    /// <summary>
    /// Returns null when the attached base options are not PublicDwgOptions.
    /// </summary>
    public PublicDwgOptions Options {
      get {
        return base.Options as PublicDwgOptions;
      }
    }

    public System.Type ToolOptionsType {
      get { return typeof(PublicDwgOptions); }
    }

    /// <summary>
    /// The active window or selected task may have changed while the tool was inactive, so the
    /// drawing rule and layer table are rebuilt.
    /// </summary>
    public override void OnToolActivated() {
      base.OnToolActivated();

      OnTaskGuidChanged(null, EventArgs.Empty);
    }

    /// <summary>
    /// Copies option values into the controls and sets which controls are enabled; does nothing if
    /// another refresh is already running.
    /// </summary>
    protected void UpdateUI() {
      if(m_isUpdating)
        return;
      m_isUpdating = true;

      m_cbkDrawIn3D.Checked = Options.Options.DrawIn3D;

      // The button is enabled while its image is replaced, then disabled; it is re-enabled only in
      // global color mode when the options are enabled.
      m_btnGlobalColor.Enabled = true;
      m_btnGlobalColor.BeginUpdate();
      // Draws a 16x15 swatch of the current override color to use as the button image.
      Bitmap bmp = new Bitmap(16, 15);
      Graphics.FromImage(bmp).FillRectangle(new SolidBrush(Options.Options.GlobalColor), 0, 0, 16, 15);
      m_btnGlobalColor.Image = bmp;
      m_btnGlobalColor.EndUpdate();

      m_btnGlobalColor.Enabled = false;
      // By-layer color takes precedence over global color; if neither flag is set, object color is
      // shown.
      if(Options.Options.UseByLayerColor) {
        m_cbColorSchema.SelectedItem = m_btnUseByLayerColor;
      }
      else if(Options.Options.UseGlobalColor) {
        m_cbColorSchema.SelectedItem = m_btnUseGlobalColor;

        m_btnGlobalColor.Enabled = (Options.Enabled);
      }
      else {
        m_cbColorSchema.SelectedItem = m_btnUseObjectColor;
      }

      // Schema editing needs a layer table; without one both schema controls stay disabled
      // whatever Options.Enabled says.
      if(m_layerTable == null) {
        m_cbLayerNameSchema.Enabled = false;
        m_btnLayerMapping.Enabled = false;
      }
      else {
        m_cbLayerNameSchema.Enabled = m_btnLayerMapping.Enabled = Options.Enabled;
      }

      m_cbkDrawIn3D.Enabled = Options.Enabled;
      m_cbColorSchema.Enabled = Options.Enabled;
      
      m_isUpdating = false;
    }

    /// <summary>
    /// Subscribes to view-option changes so that picking another task rebuilds the layer table.
    /// UpdateUI is also called directly because OnTaskGuidChanged returns without refreshing when
    /// there is no active QuadriModel.
    /// </summary>
    protected override void OnOptionsSet(ToolOptions options) {
      base.OnOptionsSet(options);
      Options.SelectViewOptions.Changed += m_taskIdChanged;
      OnTaskGuidChanged(null, EventArgs.Empty);
      UpdateUI();
    }

    protected override void OnOptionsRemoved(ToolOptions options) {
      base.OnOptionsRemoved(options);
      Options.SelectViewOptions.Changed -= m_taskIdChanged;
    }

    /// <summary>
    /// Any option change refreshes the controls so they match the stored values.
    /// </summary>
    protected override void Options_Changed(object sender, EventArgs e) {
      base.Options_Changed(sender, e);
      UpdateUI();
    }

    protected void OnDrawingIn3DChanged(object sender, Cyvovo.Core.Actions.ActionChangedEventArgs e) {
      if(Options == null) return;

      Options.Options.DrawIn3D = m_cbkDrawIn3D.Checked;
    }

    /// <summary>
    /// Turns the selected color item into two flags. Null or by-layer gives (global false, by-layer
    /// true), global gives (true, false), and anything else gives (false, false), meaning object
    /// color. The override color button is enabled only for global.
    /// </summary>
    protected void OnColorSchemaChanged(object sender, EventArgs e) {
      var item = m_cbColorSchema.SelectedItem;
      if ((item == null) || (item.ID == "UseByLayerColor")) {
        Options.Options.UseGlobalColor = false;
        Options.Options.UseByLayerColor = true;
        m_btnGlobalColor.Enabled = false;
      }
      else if (item.ID == "UseGlobalColor") {
        Options.Options.UseGlobalColor = true;
        Options.Options.UseByLayerColor = false;
        m_btnGlobalColor.Enabled = true;
      }
      else {
        Options.Options.UseGlobalColor = false;
        Options.Options.UseByLayerColor = false;
        m_btnGlobalColor.Enabled = false;
      }
    }

    /// <summary>
    /// The dialog opens at the current override color. On OK the color is stored and the swatch is
    /// redrawn; on cancel nothing changes.
    /// </summary>
    protected void OnSelectGlobalColor(object sender, EventArgs e) {
      ColorDialog dialog = new ColorDialog();
      dialog.Color = Options.Options.GlobalColor;

      if(dialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) == DialogResult.OK) {
        m_btnGlobalColor.BeginUpdate();
        Options.Options.GlobalColor = dialog.Color;
        Bitmap bmp = new Bitmap(16, 15);
        Graphics.FromImage(bmp).FillRectangle(new SolidBrush(dialog.Color), 0, 0, 16, 15);
        m_btnGlobalColor.Image = bmp;
        m_btnGlobalColor.EndUpdate();
      }
    }

    /// <summary>
    /// What the mapping button edits depends on the selected schema: field codes, feature
    /// attributes, or the layer mapping table for any other entry. The two model-based editors
    /// return silently when the active model is not a QuadriModel.
    /// </summary>
    protected void OnEditLayerMapping(object sender, EventArgs e) {
      UiRibbonChunkItem item = m_cbLayerNameSchema.SelectedItem;
      if(item == m_btnFieldCodeSchemaName) {
        var model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
        if(model == null)
        {
          return;
        }

        FieldCodeEditor editor = new FieldCodeEditor(model, Options.Options);
        if(editor.ShowDialog() == DialogResult.OK) {
          // Field codes and their separator are written back only when the editor closes with OK.
          Options.Options.FieldCodes = editor.FieldCode;
          Options.Options.MultiFieldCodeSeparator = editor.FieldSeparator;
        }
      } else if (item == m_btnAttributeSchemaName) {
        var model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
        if(model == null)
        {
          return;
        }

        // The result of this editor is not checked; it is given Options.Options directly.
        AttributeEditor editor = new AttributeEditor(Options.Options, model);
        {
          editor.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
        }
      } else { 
        if(m_layerTable == null) {
          // Without a drawing rule there is no table to edit, so the user is told and nothing
          // opens.
          MessageBox.Show(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.NoMappingTableFount);
          return;
        }

        LayerMappingEditor editor = new LayerMappingEditor(m_layerTable);
        if(editor.ShowDialog() == DialogResult.OK) {
          // The edit may change which name schemas the table offers, so the combo is refilled
          // before the table is saved to the rule file.
          UpdateNameSchema();

          var mapAsDwg = new MapAsDwg();

          mapAsDwg.SaveDrawingRulePresentAsInfo(m_drawingRuleFile, m_layerTable);
        }
      }
    }

    /// <summary>
    /// Writes the chosen schema into the options. Default or no selection clears NameSchema; field
    /// code sets IsFieldCodeLayer and switches to object color; attribute sets IsFeatureLayer; any
    /// table schema stores its button text as NameSchema.
    /// </summary>
    protected void OnSelectSchema(object sender, EventArgs e) {
      // Break recursions. 
      if(m_isUpdating) return;

      bool isFieldCodeSchema = false;
      UiRibbonChunkItem item = m_cbLayerNameSchema.SelectedItem;

      var options = Options.Options;

      if((item == null) || (item == m_btnDefaultSchemaName)) {
        options.NameSchema = string.Empty;
      }
      else if(item == m_btnFieldCodeSchemaName) {
        isFieldCodeSchema = true;

        options.IsFieldCodeLayer = true;
        m_cbColorSchema.SelectedItem = m_btnUseObjectColor;
      }
      else if (item == m_btnAttributeSchemaName) {
        options.IsFeatureLayer = true;
      } 
      else {
        options.NameSchema = item.Text;
      }

      // While the field code schema is chosen, by-layer color is removed from the color combo.
      // Otherwise it is put back at index 0, its place from construction, and the Contains check
      // keeps it from being added twice.
      if(isFieldCodeSchema) {
        m_cbColorSchema.RibbonChunkItems.Remove(m_btnUseByLayerColor);
      }
      else {
        if(!m_cbColorSchema.RibbonChunkItems.Contains(m_btnUseByLayerColor)) {
          m_cbColorSchema.RibbonChunkItems.Insert(0, m_btnUseByLayerColor);
        }
      }
    }

    /// <summary>
    /// Finds the drawing rule and input selection for the current task and rebuilds m_layerTable
    /// from them. It then refreshes the schema list and the controls.
    /// </summary>
    protected void OnTaskGuidChanged(object sender, EventArgs args) {
      // Break recursions. 
      if(m_isUpdating) return;
      m_isUpdating = true;

      // A task type ID of 0 means no task is chosen, so the rule is taken from the active window
      // instead.
      int taskTypeID = Options.SelectViewOptions.TaskTypeID;
      m_drawingRuleItem = null;

      QuadriModel model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
      // With no QuadriModel the guard is released and the method returns. The layer table is left
      // as it was and the UI is not refreshed.
      if(model == null) {
        m_isUpdating = false;
        return;
      }

      RenderManager renderMgr = null;
      QuadriSelection selection = null;

      if(taskTypeID == 0) {
        GraphicalWindow graphicalWindow = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
        if(graphicalWindow != null) {
          // Sort of ugly, but it's the only way to check without using forwards dependency
          if(graphicalWindow.GetType().Name.IndexOf("Window2D") >= 0) {
            // The window already has a built render manager, so it is reused and no drawing is
            // rebuilt below.
            m_drawingRuleItem = graphicalWindow.CurrentDrawingRule;
            renderMgr = graphicalWindow.RenderManager;
          }
        }
      }
      else {
        QuadriTaskDefinition taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(taskTypeID);

        // A missing or deleted task leaves m_drawingRuleItem null, which later sets the layer
        // table to null.
        if((taskDefinition != null) && (!taskDefinition.IsDeleted)) {
          GenericTaskSerializer serializer = new GenericTaskSerializer(taskDefinition.TaskTypeTag);
          
          // Values from the last execution are preferred over the task definition's own settings.
          if(taskDefinition.LastExecution != null) {
            serializer.Initialize(taskDefinition.LastExecution);
          }
          else {
            serializer.Initialize(taskDefinition);
          }

          // Scans the task properties for the drawing rule file name and the selection, and stops
          // as soon as both are found.
          foreach(var definition in serializer.Definition.Properties) {
            if("Input.DrawingRuleFile.GraphicalWindow" == definition.Name) {
              String drawingRule = serializer.GetPropertyValue(definition) as String;
              // The rule type comes from the task tag (see GetDrawingRuleType) and is searched for
              // in the project rule folders of the task's model.
              m_drawingRuleItem = NovapointConfiguration.FindOrFirstDrawingRule(GetDrawingRuleType(taskDefinition), drawingRule,
                ProjectRuleTaskHelper.GetProjectRuleFolders(taskDefinition.Model));
            }
            else if("SELECTION" == definition.Name) {
              selection = serializer.GetSelection(definition) as QuadriSelection;
            }

            if((m_drawingRuleItem != null) && (selection != null)) {
              break;
            }
          }
        }
      }

      if(m_drawingRuleItem != null) {
        var mapAsDwg = new MapAsDwg();

        m_layerTable = new PresentAsLayerTable();
        m_drawingRuleFile = m_drawingRuleItem.FileName.FullName;

        // Without a window render manager, a new one reads the rule XML and draws the features and
        // net elements of the task selection. The layer table then has the rule's render output to
        // work from.
        if(renderMgr == null) {
          renderMgr = new RenderManager();
          renderMgr.DrawingRuleTree.ReadFromXML(m_drawingRuleFile, mapAsDwg.CreateRuleTreeReader(renderMgr));

          QuadriFeatureSet features = model.Project.GetFeaturesBySelection(selection, model.TaskTree, true);

          QuadriNetElementQuery nq = new QuadriNetElementQuery(selection.ModelId);
          nq.Assign(selection.FeatureQuery);
          QuadriNetElementSet netelements = model.Project.GetNetElements(nq, true);

          renderMgr.BuildDrawing(features, true);
          renderMgr.BuildDrawing(netelements, true);
        }

        m_layerTable.RenderMgr = renderMgr;

        // Fills m_layerTable from the root of the rule tree, using AlwaysPrefix.
        mapAsDwg.BuildDrawingRulePresentAsInfo(renderMgr.DrawingRuleTree.Root, m_drawingRuleFile, PrefixOptionEnum.AlwaysPrefix, true, model, m_layerTable);
      }
      else {
        m_layerTable = null;
      }

      // The schema list is refilled while the guard is still set, so selections made during the
      // refill do not reach OnSelectSchema.
      UpdateNameSchema();

      // The guard must be released first, because UpdateUI does nothing while it is set.
      m_isUpdating = false;
      UpdateUI();
    }

    /// <summary>
    /// Maps a task tag to a drawing rule type; any tag not listed, including an empty one, gives
    /// PointCode. For example "3D_PRESENTATION" gives Isometric.
    /// </summary>
    protected DrawingRuleType GetDrawingRuleType(QuadriTaskDefinition taskDefinition) {
      if(taskDefinition.TaskTypeTag == "PLAN_PRESENTATION")
        return DrawingRuleType.Plan;
      else if(taskDefinition.TaskTypeTag == "CROSS_SECTION_PRESENTATION")
        return DrawingRuleType.CrossSection;
      else if(taskDefinition.TaskTypeTag == "LONG_SECTION_PRESENTATION")
        return DrawingRuleType.LongSection;
      else if(taskDefinition.TaskTypeTag == "3D_PRESENTATION")
        return DrawingRuleType.Isometric;
      else
        return DrawingRuleType.PointCode;
    }

    /// <summary>
    /// Rebuilds the schema list as the three fixed entries followed by one button per table schema.
    /// Selection follows this order: field code flag, then feature flag, then default when
    /// NameSchema is empty, otherwise the first item whose text matches. For example, with table
    /// schemas [A, X] and NameSchema "X", the fifth item is chosen. With no match, the selection
    /// stays null.
    /// </summary>
    protected void UpdateNameSchema() {
      m_cbLayerNameSchema.RibbonChunkItems.Clear();
      m_cbLayerNameSchema.RibbonChunkItems.Add(m_btnDefaultSchemaName);
      m_cbLayerNameSchema.RibbonChunkItems.Add(m_btnFieldCodeSchemaName);
      m_cbLayerNameSchema.RibbonChunkItems.Add(m_btnAttributeSchemaName);

      if(m_layerTable != null) {
        foreach(string schema in m_layerTable.NameSchemas) {
          UiRibbonGalleryButton standardButton = new UiRibbonGalleryButton(schema, schema);
          standardButton.Stretch = true;
          m_cbLayerNameSchema.RibbonChunkItems.Add(standardButton);
        }
      }

      Boolean isFieldCodeSchema = false;

      // Cleared before the new items are selected, so the selection never points at a button from
      // the old list.
      m_cbLayerNameSchema.SelectedItem = null;
      m_cbLayerNameSchema.BeginUpdate();
      if(Options.Options.IsFieldCodeLayer) {
        m_cbLayerNameSchema.SelectedItem = m_btnFieldCodeSchemaName;
        isFieldCodeSchema = true;
      }
      else if (Options.Options.IsFeatureLayer) {
        m_cbLayerNameSchema.SelectedItem = m_btnAttributeSchemaName;
      }
      else if(string.IsNullOrEmpty(Options.Options.NameSchema)) {
        m_cbLayerNameSchema.SelectedItem = m_btnDefaultSchemaName;
      }
      else {
        foreach(UiRibbonChunkItem item in m_cbLayerNameSchema.RibbonChunkItems) {
          if(Options.Options.NameSchema == item.Text) {
            m_cbLayerNameSchema.SelectedItem = item;
            break;
          }
        }
      }
      m_cbLayerNameSchema.EndUpdate();

      // Applies the same rule as OnSelectSchema: by-layer color is offered only when the field
      // code schema is not selected.
      if(isFieldCodeSchema) {
        m_cbColorSchema.RibbonChunkItems.Remove(m_btnUseByLayerColor);
      }
      else {
        if(!m_cbColorSchema.RibbonChunkItems.Contains(m_btnUseByLayerColor)) {
          m_cbColorSchema.RibbonChunkItems.Insert(0, m_btnUseByLayerColor);
        }
      }
    }
  }
}
