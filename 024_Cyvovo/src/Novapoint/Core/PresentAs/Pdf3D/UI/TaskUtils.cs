/*
 * Picks a presentation task serializer from the task definition's type tag: a plan serializer for
 * PLAN_PRESENTATION, a VR one for 3D_PRESENTATION, and null for any other tag. Both overloads
 * initialize it from the last execution when there is one, otherwise from the definition, and then
 * resolve the drawing rule for that rule type. The first overload hands back the rule item and,
 * when the serializer saves the whole rule, its text. The second hands back a file name, and in
 * that case writes the rule text to a new temporary file.
 */
using System.IO;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D.UI
{
  internal class TaskUtils
  {
    /// <summary>
    /// Creates the specific serializer according to the task definition.
    /// </summary>
    /// <param name="taskDefinition">The task definition.</param>
    /// <param name="drawingRuleItem">Out - specific drawing rule.</param>
    /// <param name="drawingRule">Out - specific drawing rule string.</param>
    /// <param name="dtype">Dummy</param>
    public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition, ref DrawingRuleItem drawingRuleItem, 
      ref string drawingRule, DrawingRuleType dtype)
    {
      // Reset first so that a tag with no serializer leaves it null.
      drawingRule = null;
      PresentationTaskSerializerBase serializer = null;
      if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION")
      {
        serializer = new PlanPresentationTaskSerializer();
        // dtype is reassigned here so the rule lookup below uses the type that matches the tag,
        // whatever the caller passed.
        dtype = DrawingRuleType.Plan;
      }
      else if (taskDefinition.TaskTypeTag == "3D_PRESENTATION")
      {
        serializer = new VRPresentationTaskSerializer();
        dtype = DrawingRuleType.VR;
      }

      if (serializer != null)
      {
        // A previous execution's settings take precedence over the definition's own.
        if (taskDefinition.LastExecution != null)
        {
          serializer.Initialize(taskDefinition.LastExecution);
        }
        else
        {
          serializer.Initialize(taskDefinition);
        }
        if (serializer.SaveWholeDrawingRule)
        {
          drawingRule = serializer.DrawingRule;
        }
        // Looked up even when the whole rule text is also returned.
        drawingRuleItem = NovapointConfiguration.FindOrFirstDrawingRule(dtype, serializer.DrawingRuleRelativeName);
      }
      return serializer;
    }

    /// <summary>
    /// Creates the specific serializer according to the task definition.
    /// </summary>
    /// <param name="taskDefinition">The task definition.</param>
    /// <param name="drawingRuleFileName">Out - file name of filtered dr.</param>
    /// <param name="isTemporary">True if dr in temp</param>
    /// <param name="dtype">Dummy</param>
    public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition,
      ref string drawingRuleFileName, bool isTemporary, DrawingRuleType dtype)
    {
      drawingRuleFileName = null;
      isTemporary = false;
      PresentationTaskSerializerBase serializer = null;
      if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION")
      {
        serializer = new PlanPresentationTaskSerializer();
        dtype = DrawingRuleType.Plan;
      }
      else if (taskDefinition.TaskTypeTag == "3D_PRESENTATION")
      {
        serializer = new VRPresentationTaskSerializer();
        dtype = DrawingRuleType.VR;
      }
      if (serializer != null)
      {
        if (taskDefinition.LastExecution != null)
        {
          serializer.Initialize(taskDefinition.LastExecution);
        }
        else
        {
          serializer.Initialize(taskDefinition);
        }

        if (serializer.SaveWholeDrawingRule)
        {
          isTemporary = true;
          // Creates an empty temporary file and returns its name; the rule text is then written
          // into it.
          drawingRuleFileName = Path.GetTempFileName();
          using (StreamWriter writer = File.CreateText(drawingRuleFileName))
          {
            writer.Write(serializer.DrawingRule);
          }
        }
        else
        {
          isTemporary = false;
          // Otherwise the configured rule file is used; if no item is found, the file name stays
          // null.
          DrawingRuleItem item = NovapointConfiguration.FindOrFirstDrawingRule(dtype, serializer.DrawingRuleRelativeName);
          if (item != null)
          {
            drawingRuleFileName = item.FileName.FullName;
          }
        }
      }
      return serializer;
    }
  }
}
