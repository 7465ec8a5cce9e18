/*
 * Declares a task type with two property definitions, a query selection and a string, and exposes
 * the query selection as a typed property. InitializeDefinition builds both definitions, keeps
 * them in fields and returns them inside the task type definition. The InputQuery accessor then
 * reads and writes the stored selection through the base class, using that same field object as
 * the key.
 */
using Cyvovo.Core.IO;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.SketchUp.TaskSerializers
{
  public class HoloLensTaskSerializer : TaskSerializerBase
  {
    #region Static members
    public const string TAG = "HoloLens";
    private const string HOLOLENSQUERY_PROPERTY = "HOLOLENSQUERY";
    /// <summary>
    /// Assigned only in InitializeDefinition. The InputQuery accessors pass this object to the base
    /// class, so they rely on that override having run first.
    /// </summary>
    private TaskPropertyDefinition m_HoloLensQueryProperty;

    private const string CONNECTPROJECT_PROPERTY = "CONNECTPROJECT";
    private TaskPropertyDefinition m_ConnectProjectDefinition;

    #endregion

    #region TaskSerializerBase overrides
    protected override TaskTypeDefinition InitializeDefinition()
    {
      m_HoloLensQueryProperty = new TaskPropertyDefinition(HOLOLENSQUERY_PROPERTY, 
                                                           Properties.Resources.HoloLensQueryPropertyCaption, 
                                                           Properties.Resources.HoloLensQueryPropertyDescription, 
                                                           TaskPropertyType.QuadriSelection);

      m_ConnectProjectDefinition = new TaskPropertyDefinition(CONNECTPROJECT_PROPERTY,
                                                              Properties.Resources.HoloLensConnectPropertyCaption,
                                                              Properties.Resources.HoloLensConnectPropertyDescription,
                                                              TaskPropertyType.String);

      // The definitions are handed to the task type in this array order.
      return new TaskTypeDefinition(TAG,
                                    Properties.Resources.HoloLensTaskTypeName,
                                    Properties.Resources.HoloLensTaskTypeDescription,
                                    Properties.Resources.HoloLens_16,
                                    new TaskPropertyDefinition[] {m_HoloLensQueryProperty, m_ConnectProjectDefinition});
    }
    #endregion

    #region Getters and Setters

    public QuadriSelection InputQuery
    {
      get
      {
        return GetSelection(m_HoloLensQueryProperty);
      }
      set
      {
        SetSelection(m_HoloLensQueryProperty, value);
      }
    }

    #endregion
  }
}
