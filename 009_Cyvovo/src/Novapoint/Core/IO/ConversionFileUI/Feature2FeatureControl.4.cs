/*
 * Decides which cells in the feature grid and the attribute grid can be edited and how they are
 * coloured, switches the control between its display modes, and fills the multiple-attribute grid.
 * All of it works from the shared m_Conversion object and from the row that is current in
 * gridFeatures. Feature2FeatureDisplayMode reads m_ShowModeIndex to choose which panels and
 * buttons to show. It then calls PopulateMultipleAttributes, PopulateCurrentAttributes or
 * UpdateRowValues, and PopulateMultipleAttributes uses GetCurrentF2F to find the feature row to
 * list. UpdateAttributeRowValues styles one attribute row, but it also needs a current feature row
 * to exist before it does anything.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
  public partial class Feature2FeatureControl : UserControl
  {
    /// <summary>
    /// Sets the read-only flag and background of each cell in one attribute-grid row, based on the
    /// FeatureAttribute2Attribute bound to that row. The if/else chain is tested in order and only
    /// the first match applies: group, non-spatial destination, non-spatial source, IsPrimitiv,
    /// IsSpatial, IsLocational, then everything else. After the chain, two rules run for every row
    /// and can override what the chain set.
    /// </summary>
    private void UpdateAttributeRowValues(DataGridViewRow row)
    {
      Novapoint.Core.IO.ConversionFileDomain.ConversionSet.F2FRow f2FRow = null;
      // Without a current feature row the method returns before looking at the given row, so that
      // row keeps whatever state it had. f2FRow may still be null after this point; only the
      // IsPrimitiv branch uses it, and it handles the null case.
      if (gridFeatures.CurrentRow == null) return;
      var r = gridFeatures.CurrentRow.DataBoundItem as DataRowView;
      if (r != null) f2FRow = r.Row as Novapoint.Core.IO.ConversionFileDomain.ConversionSet.F2FRow;
      // Rows not bound to a FeatureAttribute2Attribute are left unchanged.
      var fa = row.DataBoundItem as Novapoint.Core.IO.ConversionFileDomain.FeatureAttribute2Attribute;
      if (fa == null) return;

      // The cast yields null if the column does not hold a checkbox cell, which is why the group
      // branch checks for null before setting FlatStyle.
      var current = row.Cells[COL_CURRENT] as DataGridViewCheckBoxCell;
      var destCell = row.Cells[COL_DESTINATION_ATTRIBUTE_TYPE_FULLNAME];
      var destName = row.Cells[COL_DESTINATION_ATTRIBUTE_NAME];
      var sourceType = row.Cells[COL_SOURCE_ATTRIBUTE_TYPE];
      var sourceName = row.Cells[COL_SOURCE_ATTRIBUTE_NAME];
      var cellPreconvert = row.Cells[COL_PRECONVERT];
      var cellFormat = row.Cells[COL_FORMAT];
      var cellMapping = row.Cells[COL_MAPPING];
      var cellDefaultValue = row.Cells[COL_DEFAULT_VALUE];

      // Group rows pass true to Common.CellReadOnly for every cell, and only the destination
      // attribute type is shown in bold. A new bold Font is built from the grid's default font on
      // every call.
      if (fa.IsGroup)
      {
        Common.CellReadOnly(current, true);
        if (current != null) current.FlatStyle = FlatStyle.Flat;
        var font = new Font(gridAttributes.DefaultCellStyle.Font, FontStyle.Bold);

        destCell.Style.Font = font;

        Common.CellReadOnly(destName, true);
        Common.CellReadOnly(sourceType, true);
        Common.CellReadOnly(sourceName, true);
        Common.CellReadOnly(cellPreconvert, true);
        Common.CellReadOnly(cellFormat, true);
        Common.CellReadOnly(cellMapping, true);
        Common.CellReadOnly(cellDefaultValue, true);
      }
      else if (fa.DestinationShapeType != DestinationValueType.Spatial)
      {
        Common.CellComboBoxReadOnly(sourceType, false, gridAttributes);
        Common.CellReadOnly(destName, true);
        Common.CellReadOnly(cellPreconvert, true);
        Common.CellReadOnly(cellFormat, true);
        Common.CellReadOnly(cellMapping, true);
        // The default-value cell depends on the destination shape: a DefaultValue destination gets
        // an editable text cell, an EnumValue destination gets a combo with fixed choices, and any
        // other destination gets a read-only cell.
        if (fa.DestinationShapeType == DestinationValueType.DefaultValue)
        {
          Common.CellReadOnly(cellDefaultValue, false);
        }
        else if (fa.DestinationShapeType == DestinationValueType.EnumValue)
        {
          Common.CellComboBoxReadOnly(cellDefaultValue, false, gridAttributes);
          var cbox = row.Cells[COL_DEFAULT_VALUE] as DataGridViewComboBoxCell;
          if (cbox != null)
          {
            // The items are cleared first so that refreshing the same row again does not add
            // duplicate entries.
            cbox.Items.Clear();
            cbox.DisplayMember = "DisplayText";
            cbox.ValueMember = "Value";
            // Add empty line if you don't want to set a default value
            cbox.Items.Add(new ComboItem(string.Empty, string.Empty));
            // The enum is looked up by pid in the destination catalog first and then in the source
            // catalog. If neither has it, a localized resource text is shown with the same pid as
            // the value, so the stored value is the pid whichever path is taken.
            var e119115 = m_Conversion.DestinationFeatureCatalog.Enums.FindByEnumPid("119115") ?? m_Conversion.SourceFeatureCatalog.Enums.FindByEnumPid("119115");
            ComboItem item;
            if (e119115 != null)
              item = new ComboItem(e119115.Value, e119115.EnumPid);
            else
              item = new ComboItem(Resources.Feature2FeatureControl_UpdateAttributeRowValues_Planned, "119115");
            cbox.Items.Add(item);

            // This follows the same lookup and fallback as the entry above, for the second pid.
            var e119114 = m_Conversion.DestinationFeatureCatalog.Enums.FindByEnumPid("119114") ?? m_Conversion.SourceFeatureCatalog.Enums.FindByEnumPid("119114");
            if (e119114 != null)
              item = new ComboItem(e119114.Value, e119114.EnumPid);
            else
              item = new ComboItem(Resources.Feature2FeatureControl_UpdateAttributeRowValues_Existing, "119114");
            cbox.Items.Add(item);
          }
        }
        else
        {
          Common.CellReadOnly(cellDefaultValue, true);
        }
        
        Common.CellReadOnly(current, false);
        // A source attribute that is a name-value list gets an editable name combo. Otherwise the
        // name is read-only unless the source shape is Classification.
        if (fa.IsSourceAttributeNameValueList)
        {
          Common.CellComboBoxReadOnly(sourceName, false, gridAttributes);
        }
        else
        {
          Common.CellReadOnly(sourceName, fa.SourceShapeType != DestinationValueTypeEx.Classification);
        }

        // If either side is Primitive, the format cell is opened before the Fa2Fa checks below.
        if ((fa.DestinationShapeType == DestinationValueType.Primitive || fa.SourceShapeType == DestinationValueType.Primitive))
        {
          Common.CellReadOnly(cellFormat, false);
        }
        // With a linked Fa2Fa, the format, preconvert and mapping cells depend on the resolved
        // source and destination attribute types. A light green background marks a cell whose
        // value has already been set.
        if (fa.Fa2Fa != null)
        {
          var destType = fa.DestinationAttributeTypeRow;
          var sourceTyp = fa.Fa2Fa.SourceAttributeTypeRow(m_Conversion.SourceFeatureCatalog);
          if (sourceTyp != null && destType != null)
          {
            // A defined conversion opens the format cell. An Undefined result sets nothing here,
            // so the cell keeps the state it had from the lines above.
            if (Format.ConversionType(sourceTyp, destType) != Format.ConversionFormat.Undefined)
            {
              Common.CellReadOnly(cellFormat, false);
              cellFormat.Style.BackColor = string.IsNullOrEmpty(fa.Format) ? Color.FromKnownColor(KnownColor.Window) : Color.LightGreen;
            }

            // Preconvert is only offered for string sources, and it turns green once
            // SourceAttributeValue is non-empty.
            if (sourceTyp.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.String)
            {
              Common.CellReadOnly(cellPreconvert, false);
              cellPreconvert.Style.BackColor = string.IsNullOrEmpty(fa.Fa2Fa.SourceAttributeValue) ? Color.FromKnownColor(KnownColor.Window) : Color.LightGreen;
            }
            else
            {
              Common.CellReadOnly(cellPreconvert, true);
            }

            // Mapping is opened when either attribute type has enum rows. It turns green once at
            // least one mapping value exists.
            if (sourceTyp.GetEnumsRows().Any() || destType.GetEnumsRows().Any())
            {
              Common.CellReadOnly(cellMapping, false);
              if (fa.Fa2Fa != null)
                cellMapping.Style.BackColor = fa.Fa2Fa.MappingValues.Count > 0 ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
              else cellMapping.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
            }
          }
        }
      }
      else if (fa.SourceShapeType != DestinationValueType.Spatial)
      {
        // In this branch the destination is spatial but the source is not. The Current checkbox
        // stays editable only for Classification or Primitive sources, and the source name only
        // for Classification.
        Common.CellComboBoxReadOnly(sourceType, false, gridAttributes);
        Common.CellReadOnly(cellDefaultValue, true);
        Common.CellReadOnly(current, fa.SourceShapeType != DestinationValueTypeEx.Classification && fa.SourceShapeType != DestinationValueType.Primitive);
        Common.CellReadOnly(sourceName, fa.SourceShapeType != DestinationValueTypeEx.Classification);
        // The destination name becomes an editable combo only when the destination attribute type
        // pid is a name-value list.
        if (ConversionSetAdapter.IsAttributeNameValueList(fa.DestinationAttributeTypeRow.AttributeTypePid))
        {
          Common.CellComboBoxReadOnly(destName, false, gridAttributes);
        }
        else
        {
          Common.CellReadOnly(destName, true);
        }
        Common.CellReadOnly(cellMapping, true);
      }
      else if (fa.IsPrimitiv)
      {
        Common.CellComboBoxReadOnly(sourceType, false, gridAttributes);
        if (ConversionSetAdapter.IsAttributeNameValueList(fa.DestinationAttributeTypeRow.AttributeTypePid))
        {
          Common.CellComboBoxReadOnly(destName, false, gridAttributes);
        }
        else
        {
          Common.CellReadOnly(destName, true);
        }

        // ftRow is null when no F2F row was found at the start of the method. The cell is passed
        // by ref, so Common.CellDefaultValue can assign a different cell object to the local
        // variable.
        var ftRow = f2FRow == null ? null : m_Conversion.DestinationFeatureCatalog.FeatureTypes.FindByFeatureTypePid(f2FRow.DestinationFeatureTypeId);
        Common.CellDefaultValue(ref cellDefaultValue, ftRow, fa.DestinationAttributeTypeRow, gridAttributes);

        // Without an Fa2Fa this branch falls through to the else further down, where format is
        // editable and Current depends only on F2FDestination.
        if (fa.Fa2Fa != null)
        {
          Common.CellReadOnly(current, false);
          if (fa.IsSourceAttributeNameValueList)
          {
            Common.CellComboBoxReadOnly(sourceName, false, gridAttributes);
          }
          else
          {
            Common.CellReadOnly(sourceName, true);
          }

          var sourceTyp = fa.Fa2Fa.SourceAttributeTypeRow(m_Conversion.SourceFeatureCatalog);
          var destType = fa.DestinationAttributeTypeRow;
          // If no source attribute type is found, preconvert, format and mapping all stay
          // read-only.
          if (sourceTyp == null)
          {
            Common.CellReadOnly(cellPreconvert, true);
            Common.CellReadOnly(cellFormat, true);
            Common.CellReadOnly(cellMapping, true);
          }
          else
          {
            // A name-value-list type is replaced by the attribute type whose pid
            // ConversionSetAdapter.GetAttributeValue returns, so the format and mapping checks
            // below look at the value's type rather than the list itself.
            if (ConversionSetAdapter.IsAttributeNameValueList(sourceTyp.AttributeTypePid))
            {
              sourceTyp = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(ConversionSetAdapter.GetAttributeValue(sourceTyp.AttributeTypePid));
            }
            if (ConversionSetAdapter.IsAttributeNameValueList(destType.AttributeTypePid))
            {
              destType = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(ConversionSetAdapter.GetAttributeValue(destType.AttributeTypePid));
            }
            // Both outcomes open the format cell. Only a defined conversion also gets the green or
            // window colour from here.
            if (Format.ConversionType(sourceTyp, destType) == Format.ConversionFormat.Undefined)
            {
              Common.CellReadOnly(cellFormat, false);
            }
            else
            {
              Common.CellReadOnly(cellFormat, false);
              cellFormat.Style.BackColor = string.IsNullOrEmpty(fa.Format) ? Color.FromKnownColor(KnownColor.Window) : Color.LightGreen;
            }

            // Preconvert is opened for every source type, but only a string source gets the green
            // highlight based on SourceAttributeValue.
            if (sourceTyp.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.String)
            {
              Common.CellReadOnly(cellPreconvert, false);
              cellPreconvert.Style.BackColor = string.IsNullOrEmpty(fa.Fa2Fa.SourceAttributeValue) ? Color.FromKnownColor(KnownColor.Window) : Color.LightGreen;
            }
            else
            {
              Common.CellReadOnly(cellPreconvert, false);
            }
            // Mapping is only opened when the source is Integer or String and the destination is
            // Integer, String, Binding or StringOrBinding. For example, an Integer-to-Binding pair
            // is opened, while a Double source is not.
            if ((sourceTyp.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Integer || sourceTyp.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.String) &&
              (destType.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Integer || destType.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.String ||
                destType.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Binding || destType.AttributeTypeEnum == ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.StringOrBinding))
            {
              Common.CellReadOnly(cellMapping, false);
              if (fa.Fa2Fa != null)
              {
                cellMapping.Style.BackColor = fa.Fa2Fa.MappingValues.Count > 0 ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
              }
              else
              {
                cellMapping.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
              }
            }
            else
            {
              Common.CellReadOnly(cellMapping, true);
            }
          }
        }
        else
        {
          Common.CellReadOnly(sourceName, true);
          Common.CellReadOnly(cellPreconvert, true);
          Common.CellReadOnly(cellFormat, false);
          Common.CellReadOnly(cellMapping, true);
          // Current can only be edited when the row has an F2FDestination.
          Common.CellReadOnly(current, fa.F2FDestination == null);
        }
      }
      else if (fa.IsSpatial)
      {
        // A spatial row allows Current to be edited only when it has an Sa2Sa link, and every
        // other cell except the source-type combo is read-only.
        Common.CellReadOnly(current, fa.Sa2Sa == null);
        Common.CellReadOnly(destName, true);
        Common.CellComboBoxReadOnly(sourceType, false, gridAttributes);
        Common.CellReadOnly(sourceName, true);
        Common.CellReadOnly(cellPreconvert, true);
        Common.CellReadOnly(cellFormat, true);
        Common.CellReadOnly(cellMapping, true);
        Common.CellReadOnly(cellDefaultValue, true);
      }
      else if (fa.IsLocational)
      {
        // A locational row works like the spatial one, but it is keyed on La2La.
        Common.CellReadOnly(current, fa.La2La == null);
        Common.CellReadOnly(destName, true);
        Common.CellComboBoxReadOnly(sourceType, false, gridAttributes);
        Common.CellReadOnly(sourceName, true);
        Common.CellReadOnly(cellPreconvert, true);
        Common.CellReadOnly(cellFormat, true);
        Common.CellReadOnly(cellMapping, true);
        Common.CellReadOnly(cellDefaultValue, true);
      }
      else
      {
        // A row that matched no case gets every cell read-only.
        Common.CellReadOnly(current, true);
        Common.CellReadOnly(destName, true);
        Common.CellReadOnly(sourceType, true);
        Common.CellReadOnly(sourceName, true);
        Common.CellReadOnly(cellPreconvert, true);
        Common.CellReadOnly(cellFormat, true);
        Common.CellReadOnly(cellMapping, true);
        Common.CellReadOnly(cellDefaultValue, true);
      }

      // This runs after the whole chain, so a Classification source always gets an editable source
      // name, even on group rows.
      if (fa.SourceShapeType == DestinationValueTypeEx.Classification)
      {
        Common.CellReadOnly(sourceName, false);
      }
      // The format colour is recomputed from fa.Format for every row, which replaces the colours
      // set inside the branches. A non-empty format also reopens the cell, group rows included.
      cellFormat.Style.BackColor = !string.IsNullOrEmpty(fa.Format) ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
      if (!string.IsNullOrEmpty(fa.Format))
      {
        Common.CellReadOnly(cellFormat, false);
      }
    }

    /// <summary>
    /// Refreshes one feature-grid row bound to an F2FRow. It asks the row to update its source and
    /// relative or absolute start, end and association data from the source catalog, colours the
    /// row, and then styles six column groups by one rule. If there is more than one underlying
    /// row, the cell becomes a grey, read-only, wrapping text box; otherwise it is an editable
    /// combo.
    /// </summary>
    private void UpdateRowValues(DataGridViewRow row)
    {
      var v = row.DataBoundItem as DataRowView;
      if (v == null) return;

      var r = v.Row as Novapoint.Core.IO.ConversionFileDomain.ConversionSet.F2FRow;
      if (r == null) return;

      // Each child array is taken before the matching Update call, and the Length checks below use
      // these arrays.
      var f2fSources = r.GetF2FSourceRows();

      var sourceType = row.Cells[COL_SOURCE_ATTRIBUTE_TYPE];
      var sourceName = row.Cells[COL_SOURCE_ATTRIBUTE_NAME];
      var sourceValue = row.Cells[COL_SOURCE_ATTRIBUTE_VALUE];
      r.UpdateSourceAttribute(m_Conversion.SourceFeatureCatalog);

      var attributeTypesRelativeAssociation = r.GetRelativeAssociationsRows();
      var attributeRelativeAssociation = row.Cells[COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION];
      r.UpdateRelativeAssociation(m_Conversion.SourceFeatureCatalog);

      var attributeTypesRelativeStart = r.GetRelativeStartRows();
      var attributeRelativeStart = row.Cells[COL_ATTRIBUTE_FOR_RELATIVE_START];
      r.UpdateRelativeStart(m_Conversion.SourceFeatureCatalog);

      var attributeTypesAbsoluteStart = r.GetAbsoluteStartRows();
      var attributeAbsoluteStart = row.Cells[COL_ATTRIBUTE_FOR_ABSOLUTE_START];
      r.UpdateAbsoluteStart(m_Conversion.SourceFeatureCatalog);

      var attributeTypesRelativeEnd = r.GetRelativeEndRows();
      var attributeRelativeEnd = row.Cells[COL_ATTRIBUTE_FOR_RELATIVE_END];
      r.UpdateRelativeEnd(m_Conversion.SourceFeatureCatalog);

      var attributeTypesAbsoluteEnd = r.GetAbsoluteEndRows();
      var attributeAbsoluteEnd = row.Cells[COL_ATTRIBUTE_FOR_ABSOLUTE_END];
      r.UpdateAbsoluteEnd(m_Conversion.SourceFeatureCatalog);

      // An inactive row gets a ButtonFace background, and a row with EqualNo above zero gets red
      // text. Color.Empty leaves the grid's default colour in place.
      row.DefaultCellStyle.BackColor = r.Active ? Color.Empty : Color.FromKnownColor(KnownColor.ButtonFace);
      row.DefaultCellStyle.ForeColor = r.EqualNo > 0 ? Color.Red : Color.Empty;

      // Källa
      if (f2fSources.Length > 1)
      {
        // A combo cell can show only one value, so with two or more sources it is replaced by a
        // text box cell placed in the grid at the same column and row index. The local variable is
        // reassigned so that the style settings below apply to the new cell.
        if (sourceType is DataGridViewComboBoxCell)
        {
          sourceType = new DataGridViewTextBoxCell();
          gridFeatures[COL_SOURCE_ATTRIBUTE_TYPE, row.Index] = sourceType;
        }
        sourceType.ReadOnly = true;
        sourceType.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        sourceType.Style.WrapMode = DataGridViewTriState.True;
        if (sourceName is DataGridViewComboBoxCell)
        {
          sourceName = new DataGridViewTextBoxCell();
          gridFeatures[COL_SOURCE_ATTRIBUTE_NAME, row.Index] = sourceName;
        }
        sourceName.ReadOnly = true;
        sourceName.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        sourceName.Style.WrapMode = DataGridViewTriState.True;
        if (sourceValue is DataGridViewComboBoxCell)
        {
          sourceValue = new DataGridViewTextBoxCell();
          gridFeatures[COL_SOURCE_ATTRIBUTE_VALUE, row.Index] = sourceValue;
        }
        sourceValue.ReadOnly = true;
        sourceValue.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        sourceValue.Style.WrapMode = DataGridViewTriState.True;
      }
      else
      {
        // With zero or one source, the source type is an editable combo.
        Common.CellComboBoxReadOnly(sourceType, false, gridFeatures);
        if (f2fSources.Length == 0)
        {
          Common.CellReadOnly(sourceName, true);
          Common.CellAttributeValueReadOnly(sourceValue, true, false, gridFeatures);
        }
        else
        {
          var row2 = f2fSources[0];
          // A single source with a null or non-positive attribute type id is treated as if there
          // were no source: name and value are both read-only.
          if (row2.IsAttributeTypeIdNull() || row2.AttributeTypeId <= 0)
          {
            Common.CellReadOnly(sourceName, true);
            Common.CellAttributeValueReadOnly(sourceValue, true, false, gridFeatures);
          }
          else if (ConversionSetAdapter.IsAttributeNameValueList(row2.AttributeTypeId))
          {
            // A name-value-list source gets an editable name combo, and its value is editable as
            // well.
            Common.CellComboBoxReadOnly(sourceName, false, gridFeatures);
            Common.CellAttributeValueReadOnly(sourceValue, false, false, gridFeatures);
          }
          else
          {
            Common.CellReadOnly(sourceName, true);
            Common.CellAttributeValueReadOnly(sourceValue, false, false, gridFeatures);
          }
        }
      }

      // RelativeAssociation
      if (attributeTypesRelativeAssociation.Length > 1)
      {
        // Relative association follows the same rule as the source cells: more than one row gives
        // a grey, read-only, wrapping text box that replaces any combo, and zero or one row gives
        // an editable combo.
        if (attributeRelativeAssociation is DataGridViewComboBoxCell)
        {
          attributeRelativeAssociation = new DataGridViewTextBoxCell();
          gridFeatures[COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION, row.Index] = attributeRelativeAssociation;
        }
        attributeRelativeAssociation.ReadOnly = true;
        attributeRelativeAssociation.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        attributeRelativeAssociation.Style.WrapMode = DataGridViewTriState.True;
      }
      else
      {
        Common.CellComboBoxReadOnly(attributeRelativeAssociation, false, gridFeatures);
      }
      // RelativeStart
      if (attributeTypesRelativeStart.Length > 1)
      {
        // Relative start uses the same rule, with the count taken from GetRelativeStartRows.
        if (attributeRelativeStart is DataGridViewComboBoxCell)
        {
          attributeRelativeStart = new DataGridViewTextBoxCell();
          gridFeatures[COL_ATTRIBUTE_FOR_RELATIVE_START, row.Index] = attributeRelativeStart;
        }
        attributeRelativeStart.ReadOnly = true;
        attributeRelativeStart.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        attributeRelativeStart.Style.WrapMode = DataGridViewTriState.True;
      }
      else
      {
        Common.CellComboBoxReadOnly(attributeRelativeStart, false, gridFeatures);
      }

      // AbsoluteStart
      if (attributeTypesAbsoluteStart.Length > 1)
      {
        // Absolute start uses the same rule, with the count taken from GetAbsoluteStartRows.
        if (attributeAbsoluteStart is DataGridViewComboBoxCell)
        {
          attributeAbsoluteStart = new DataGridViewTextBoxCell();
          gridFeatures[COL_ATTRIBUTE_FOR_ABSOLUTE_START, row.Index] = attributeAbsoluteStart;
        }
        attributeAbsoluteStart.ReadOnly = true;
        attributeAbsoluteStart.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        attributeAbsoluteStart.Style.WrapMode = DataGridViewTriState.True;
      }
      else
      {
        Common.CellComboBoxReadOnly(attributeAbsoluteStart, false, gridFeatures);
      }

      // RelativeEnd
      if (attributeTypesRelativeEnd.Length > 1)
      {
        // Relative end uses the same rule, with the count taken from GetRelativeEndRows.
        if (attributeRelativeEnd is DataGridViewComboBoxCell)
        {
          attributeRelativeEnd = new DataGridViewTextBoxCell();
          gridFeatures[COL_ATTRIBUTE_FOR_RELATIVE_END, row.Index] = attributeRelativeEnd;
        }
        attributeRelativeEnd.ReadOnly = true;
        attributeRelativeEnd.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        attributeRelativeEnd.Style.WrapMode = DataGridViewTriState.True;
      }
      else
      {
        Common.CellComboBoxReadOnly(attributeRelativeEnd, false, gridFeatures);
      }
      // AbsoluteEnd
      if (attributeTypesAbsoluteEnd.Length > 1)
      {
        // Absolute end uses the same rule, with the count taken from GetAbsoluteEndRows.
        if (attributeAbsoluteEnd is DataGridViewComboBoxCell)
        {
          attributeAbsoluteEnd = new DataGridViewTextBoxCell();
          gridFeatures[COL_ATTRIBUTE_FOR_ABSOLUTE_END, row.Index] = attributeAbsoluteEnd;
        }
        attributeAbsoluteEnd.ReadOnly = true;
        attributeAbsoluteEnd.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        attributeAbsoluteEnd.Style.WrapMode = DataGridViewTriState.True;
      }
      else
      {
        Common.CellComboBoxReadOnly(attributeAbsoluteEnd, false, gridFeatures);
      }
    }

    /// <summary>
    /// Applies m_ShowModeIndex to the layout. Mode 0 shows only the feature grid with its source
    /// type and name columns, mode 1 shows the multiple-attribute panel, and any higher value shows
    /// the current-attributes panel. It does nothing until a conversion set is loaded.
    /// </summary>
    private void Feature2FeatureDisplayMode()
    {
      if (m_Conversion == null) return;
      if (m_Conversion.ConversionSet == null) return;

      var c = m_Conversion.ConversionSet.F2F;
      var index = m_ShowModeIndex;

      // Looking up a column by name returns null when the grid has no such column, so each lookup
      // is checked. The shape attribute name and value columns are hidden in every mode.
      var col = gridFeatures.Columns[COL_SOURCE_ATTRIBUTE_TYPE];
      if (col != null) col.Visible = index == 0;
      col = gridFeatures.Columns[COL_SOURCE_ATTRIBUTE_NAME];
      if (col != null) col.Visible = index == 0;
      col = gridFeatures.Columns[c.SourceShapeAttributeNameColumn.ColumnName];
      if (col != null) col.Visible = false;
      col = gridFeatures.Columns[c.SourceShapeAttributeValueColumn.ColumnName];
      if (col != null) col.Visible = false;

      if (index > 0)
      {
        // Any mode above 0 opens the lower panel. splitContainer2 then shows exactly one of its
        // two panels, together with the add button that belongs to it.
        splitContainer.Panel2Collapsed = false;

        if (index == 1)
        {
          splitContainer2.Panel1Collapsed = false;
          splitContainer2.Panel2Collapsed = true;
          btnAttribute2AttributeAddRow.Visible = false;
          btnMultipleAddRow.Visible = true;

          PopulateMultipleAttributes();
        }
        else
        {
          splitContainer2.Panel2Collapsed = false;
          splitContainer2.Panel1Collapsed = true;
          btnAttribute2AttributeAddRow.Visible = true;
          btnMultipleAddRow.Visible = false;
          PopulateCurrentAttributes();
        }
      }
      else
      {
        splitContainer.Panel2Collapsed = true;
        // In mode 0 the current feature row is re-styled, since its source cells are edited
        // directly in the feature grid in this mode.
        if (gridFeatures.CurrentRow != null) UpdateRowValues(gridFeatures.CurrentRow);
        btnAttribute2AttributeAddRow.Visible = false;
        btnMultipleAddRow.Visible = false;
      }

      // Rows are resized last so that wrapping text boxes created by UpdateRowValues get their
      // full height.
      gridFeatures.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
    }

    /// <summary>
    /// Fills the multiple-attribute grid for the current feature row. Its three text columns are
    /// created only when the grid has no columns yet. Any exception is caught and only logged at
    /// debug level, and ResumeLayout in the finally block runs on every path, including the early
    /// return.
    /// </summary>
    private void PopulateMultipleAttributes()
    {
      try
      {
        gridMultipleAttributes.SuspendLayout();

        if (gridMultipleAttributes.Columns.Count <= 0)
        {
          Common.InitGrid(gridMultipleAttributes);
          Common.AddColumnText(gridMultipleAttributes, COL_SOURCE_ATTRIBUTE_TYPE, Resources.FA2FAControl_PopulateFa2Fas_Attribute_Type, true, true, DataGridViewTriState.True);
          Common.AddColumnText(gridMultipleAttributes, COL_SOURCE_ATTRIBUTE_NAME, Resources.Feature2FeatureControl_PopulateMultipleAttributes_Name, false, true, DataGridViewTriState.True);
          Common.AddColumnText(gridMultipleAttributes, COL_SOURCE_ATTRIBUTE_VALUE, Resources.Feature2FeatureControl_PopulateMultipleAttributes_Value, false, true, DataGridViewTriState.True);
          gridMultipleAttributes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        if (gridFeatures.CurrentRow == null)
        {
          // With no current feature row the grid is unbound, so it shows nothing.
          gridMultipleAttributes.DataSource = null;
          return;
        }

        // currentF2F is null when the current row is not an F2FRow, and it is passed on as it is.
        var currentF2F = GetCurrentF2F();
        var features = FeatureMultipleAttribute.GetFeatureAttributes(currentF2F, m_Conversion.ConversionSet, m_Conversion.SourceFeatureCatalog);

        // A pending cell edit is ended before the data source is replaced underneath it.
        if (gridMultipleAttributes.IsCurrentCellInEditMode)
          gridMultipleAttributes.EndEdit();

        // A new BindingSource is created on each call and kept in m_CurrentMultipleAttributes.
        // Each bound row is then styled by UpdateMultipleAttributeRow.
        m_CurrentMultipleAttributes = new BindingSource();
        m_CurrentMultipleAttributes.DataSource = features;
        gridMultipleAttributes.DataSource = m_CurrentMultipleAttributes;

        foreach (DataGridViewRow row in gridMultipleAttributes.Rows)
        {
          UpdateMultipleAttributeRow(row);
        }
      }
      catch
      {
        m_Log.Debug("Error in Populate Multiple Attributes!");
      }
      finally
      {
        gridMultipleAttributes.ResumeLayout();
      }
    }

    /// <summary>
    /// Returns the F2FRow behind the current feature-grid row. It returns null when there is no
    /// current row, the row is not bound to a DataRowView, or the bound row is of another type.
    /// </summary>
    private ConversionSet.F2FRow GetCurrentF2F()
    {
      if (gridFeatures.CurrentRow == null) return null;

      var r = gridFeatures.CurrentRow.DataBoundItem as DataRowView;
      if (r == null) return null;
      if (r.Row as Novapoint.Core.IO.ConversionFileDomain.ConversionSet.F2FRow == null) return null;

      return r.Row as Novapoint.Core.IO.ConversionFileDomain.ConversionSet.F2FRow;
    }
  }
}
