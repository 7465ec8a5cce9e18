/*
 * Defines a road-sign task type whose definition is built inline in the constructor. That
 * definition gets the tag "RoadSign" (the same text as TAG), a 16×16 icon from SvgAsBitmap,
 * permission rules for child texture tasks and version 1.0. SetupDefinition then adds the mapping
 * string property before the definition reaches the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
  /// <summary>
  /// Placeholder for signing on the road layer
  /// </summary>
  public class RoadSignTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
  {
    /// <summary>
    /// Name of tag for this task type
    /// </summary>
    public const string TAG = "RoadSign";

    /// <summary>
    /// Initializes a new instance of the <see cref="RoadSignTaskSerializer"/> class.
    /// </summary>
    public RoadSignTaskSerializer() : base(
        SetupDefinition(new TaskTypeDefinition(
            "RoadSign",
              Resources.RoadSignTaskSerializer_NAME,
              Resources.RoadSignTaskSerializaer_DESCRIPTION,
              SvgAsBitmap(),
              ConfigurationResources.BeldalioRoadSign_svg,
              null,
              SetupChildPermissingRules(),
              false,
              new Version("1.0")
            )
                  ),
                false)// This is false to remove the template from the explorer.
    { }

    /// <summary>
    /// Renders the road-sign SVG resource to a 16×16 bitmap for the definition's icon.
    /// </summary>
    static Image SvgAsBitmap()
    {
      return Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("BeldalioRoadSign_svg", ConfigurationResources.BeldalioRoadSign_svg, 16, 16);
    }

    /// <summary>
    /// Adds the property to the given definition and returns that same object, so the call can wrap
    /// the definition inside the base-constructor argument.
    /// </summary>
    static private TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
    {
      definition.AddProperty(m_realWorlObjIdObjIdPairList);
      return definition;
    }
    /// <summary>
    /// Child tasks tagged with TextureTaskSerializer.TAG get read, write, delete, copy and rename
    /// rights, combined with bitwise OR into one flag value.
    /// </summary>
    static private IEnumerable<ChildPermissionRule> SetupChildPermissingRules()
    {
      return
        new[] {
          new ChildPermissionRule(TextureTaskSerializer.TAG, ChildPermission.Read
              | ChildPermission.Write | ChildPermission.Delete | ChildPermission.Copy | ChildPermission.Rename) };
    }
    protected static TaskPropertyDefinition m_realWorlObjIdObjIdPairList = new TaskPropertyDefinition(
      "RealWorlObjIdObjIdPairList",
      "RealWorlObjIdObjIdPairList",
      "This property is temporary save mapping for one transaction, it will be reset when user convert data to Active model.",
      TaskPropertyType.String,
      false);
  }
}
