/*
 * Converts classification JSON to and from GenericClassification objects using UTF-8 and the
 * data-contract JSON serializer. It also builds a task hierarchy from a classification tree.
 * CreateTasksDefinitions names the given root task, and CreateTaskDefinition then walks the nodes
 * depth first. Each node becomes a composite task under its parent, with field-code settings, an
 * attribute-equals selection and a timestamped execution.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using log4net;

using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Tools
{
    internal class GenericClassificationHelper
    {
        public static string SerializeToJson(GenericClassification classification)
        {
            var stream = new MemoryStream();
            var ser = new DataContractJsonSerializer(typeof(GenericClassification));
            ser.WriteObject(stream, classification);
            byte[] json = stream.ToArray();
            stream.Close();
            return Encoding.UTF8.GetString(json, 0, json.Length);
        }

        /// <summary>
        /// The first instance only supplies the type for the serializer and is then replaced. The
        /// "as" cast yields null if the serializer returns an object of another type.
        /// </summary>
        public static GenericClassification DeSerializeFromJson(string json)
        {
            GenericClassification classification = new GenericClassification();
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(json));
            var ser = new DataContractJsonSerializer(classification.GetType());
            classification = ser.ReadObject(stream) as GenericClassification;
            stream.Close();
            return classification;
        }

        /// <summary>
        /// The root takes the classification's name. Its description is overwritten only when the
        /// classification has a non-empty one, so an existing description is otherwise kept. Each
        /// top-level node is built under the root through its ITaskFolder view.
        /// </summary>
        public static QuadriTaskDefinition CreateTasksDefinitions(GenericClassification genericClassification, QuadriTaskDefinition taskDefinition)
        {
            taskDefinition.Name = genericClassification.Name;
            if (!string.IsNullOrEmpty(genericClassification.Description))
                taskDefinition.Description = genericClassification.Description;

            foreach(GenericClassificationNode child in genericClassification.Children)
            {
                CreateTaskDefinition(taskDefinition as ITaskFolder, child);
            }

            return taskDefinition;
        }

        private static void CreateTaskDefinition(ITaskFolder parent, GenericClassificationNode coClassNode)
        {
            FieldCodeTaskSerializer fieldSerializer = new FieldCodeTaskSerializer();
            // The task title is "Code Name: Description". For example, code "11", name "Road" and
            // description "Main" give "11 Road: Main".
            QuadriCompositeTaskDefinition compositTask = parent.CreateCompositeTaskDefinition(fieldSerializer.Definition, coClassNode.Code + " " +
                coClassNode.Name + ": " + coClassNode.Description);
            // The serializer is bound to the new composite task before its Code, CodeDescription
            // and Selection are set.
            fieldSerializer.Initialize(compositTask);
            fieldSerializer.Code = coClassNode.Code;
            fieldSerializer.CodeDescription = coClassNode.Description;
            fieldSerializer.Selection = BuildQuery(coClassNode, compositTask);

            // The execution is labelled with the local time in year-month-day hour:minute:second
            // form.
            compositTask.CreateNewExecution((DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

            // Children are created under this node's composite task, so the task nesting mirrors
            // the node nesting at any depth.
            foreach(GenericClassificationNode child in coClassNode.Children)
            {
                CreateTaskDefinition(compositTask, child);
            }

        }

        /// <summary>
        /// Builds a selection in the task's model that matches features whose attribute
        /// CodeAttributeTypeId holds a string equal to the node's Code. The first feature-type slot
        /// is switched to attribute mode. Its filter gets an OR group that holds this single
        /// comparison.
        /// </summary>
        private static QuadriSelection BuildQuery(GenericClassificationNode coClassNode, QuadriCompositeTaskDefinition quadriTask)
        {
            QuadriFeatureComparison comparison = new QuadriFeatureComparison
            {
                AttributeTypeId = coClassNode.CodeAttributeTypeId,
                Operator = QuadriFeatureComparisonOperators.Equal,
                QuadriValueType = QuadriValueTypes.String,
                Value = coClassNode.Code
            };

            QuadriSelection query = new QuadriSelection(quadriTask.Model.ModelId);
            var feaQuery = query.FeatureQuery;
            feaQuery.SelectedFeatureTypes.SetSelectionMode(0, FeatureTypeSelectionMode.Attributes);
            var feaType = feaQuery.SelectedFeatureTypes[0];
            var feaFilter = feaType.FeatureFilter;
            QuadriFeatureFilter filter = (QuadriFeatureFilter)feaFilter.Create(FilterElementTypes.Or);
            filter.Create(comparison);

            return query;
        }
    }
}
