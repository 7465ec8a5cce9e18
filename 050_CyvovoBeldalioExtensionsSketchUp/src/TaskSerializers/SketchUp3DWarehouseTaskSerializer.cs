/*
 * Declares a task type with one selection-valued property and exposes it as a typed property.
 * InitializeDefinition creates the definition, keeps it in a field and registers it with the task
 * type. The SketchUp3DWarehouseReferencePoint accessors then pass that same field to the base
 * class's selection getter and setter.
 */
using Cyvovo.Core.IO;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.SketchUp.TaskSerializers
{
  public class SketchUp3DWarehouseTaskSerializer : TaskSerializerBase
  {
    #region Static members
    public const string TAG = "SketchUp3DWarehouse";
    /// <summary>
    /// The literal, not the constant's name, is the key given to the property definition. Changing
    /// it changes the key the property is created with.
    /// </summary>
    private const string SKETCHUP3DWAREHOUSEREFERENCEPOINT_PROPERTY = "SKETCHUP3DWAREHOUSEEFERENCEPOINT";
    private TaskPropertyDefinition m_SketchUp3DWarehouseReferencePointProperty;
    #endregion

    #region TaskSerializerBase overrides
    protected override TaskTypeDefinition InitializeDefinition()
    {
      m_SketchUp3DWarehouseReferencePointProperty = new TaskPropertyDefinition(SKETCHUP3DWAREHOUSEREFERENCEPOINT_PROPERTY, 
                                                                               Properties.Resources.SketchUp3DWarehouseReferencePointPropertyCaption, 
                                                                               Properties.Resources.SketchUp3DWarehouseReferencePointPropertyDescription, 
                                                                               TaskPropertyType.QuadriSelection);

      return new TaskTypeDefinition(TAG,
                                    Properties.Resources.SketchUp3DWarehouseTaskTypeName,
                                    Properties.Resources.SketchUp3DWarehouseTaskTypeDescription,
                                    Properties.Resources.SketchUp3DWarehouse_Icon_red_16,
                                    new TaskPropertyDefinition[] { m_SketchUp3DWarehouseReferencePointProperty });
    }
    #endregion

    #region Getters and Setters

    /// <summary>
    /// Reads and writes through the field assigned in InitializeDefinition, so it must not be used
    /// before that override has run.
    /// </summary>
    public QuadriSelection SketchUp3DWarehouseReferencePoint
    {
      get
      {
        return GetSelection(m_SketchUp3DWarehouseReferencePointProperty);
      }
      set
      {
        SetSelection(m_SketchUp3DWarehouseReferencePointProperty, value);
      }
    }
    #endregion
  }
}
