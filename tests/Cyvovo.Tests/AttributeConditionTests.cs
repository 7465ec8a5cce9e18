/*
 * Tests QuadriAttributeCondition on a local model made from a registry with one Road type of three
 * attributes: a string number, int lanes and a double width. Two roads are created and saved, and
 * the model is opened again from its file. Each road of the complete feature set is then matched
 * against an int Between condition and a string In condition. Everything lives in a fresh temp
 * folder deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Conditions run on a model's features: an attribute condition picks features by the value of the first of its
    /// attributes a feature holds with the condition's data type, also when the features were saved and opened again.
    /// </summary>
    public class AttributeConditionTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"AttributeConditionTests\">" +
            "<FeatureType id=\"1\" name=\"Road\">" +
            "<AttributeType id=\"101\" name=\"Number\" valueType=\"VALUE_STRING_T\" />" +
            "<AttributeType id=\"102\" name=\"Lanes\" valueType=\"VALUE_INT_T\" />" +
            "<AttributeType id=\"103\" name=\"Width\" valueType=\"VALUE_DOUBLE_T\" />" +
            "</FeatureType></TypeRegistry>";

        /// <summary>
        /// Makes a Road (feature type 1) with its number in attribute 101 and its lane count in
        /// 102, leaving the width 103 unset.
        /// </summary>
        private static QuadriFeatureItem AddRoad(QuadriFeatureSet features, string number, int lanes)
        {
            QuadriFeatureItem road = features.CreateNewFeature(1);
            road.Attributes.CreateNewAttribute(101).SetValue(number);
            road.Attributes.CreateNewAttribute(102).SetValue(lanes);
            return road;
        }

        [Fact]
        public void RoadsOfAModelArePickedByTheirLanesAfterTheModelIsOpenedAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AttributeConditionTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            // The model file takes the extension QuadriModel defines.
            string modelFile = Path.Combine(folder, "Roads" + QuadriModel.FileExtension);
            try
            {
                using (QuadriModel model = QuadriModel.CreateNew(modelFile, new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                    AddRoad(features, "ST42", 2);
                    AddRoad(features, "SV43", 4);
                    // Saved before the model is disposed, so the reopened model holds both roads.
                    model.Save();
                }

                using (QuadriModel model = QuadriModel.CreateFromExisting(modelFile))
                {
                    // Width (103) is a double, so the int condition skips it and decides on the lanes (102).
                    ICondition wide = new QuadriAttributeCondition(new[] { 103, 102 }, AttribDataTypes.Int, ComparisonOperators.Between, new List<int> { 3, 6 });
                    // An In condition with a one-entry list matches only the road numbered ST42.
                    ICondition named = new QuadriAttributeCondition(new[] { 101 }, AttribDataTypes.String, ComparisonOperators.In, new List<string> { "ST42" });
                    List<string> wideRoads = new List<string>();
                    List<string> namedRoads = new List<string>();
                    QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                    // Walks the features by index, reading each road's number for the result
                    // lists.
                    for (int i = 0; i < features.Count; i++)
                    {
                        QuadriFeatureItem road = features.GetItemFromIndex(i);
                        string number = (string)road.Attributes.GetAttribute(101).GetValue();
                        if (wide.Match(road))
                            wideRoads.Add(number);
                        if (named.Match(road))
                            namedRoads.Add(number);
                    }
                    // ST42 has 2 lanes, outside 3 to 6, and SV43 has 4, inside, so only SV43 is
                    // wide.
                    Assert.Equal(new[] { "SV43" }, wideRoads);
                    Assert.Equal(new[] { "ST42" }, namedRoads);
                    // Matched against the model itself rather than a feature, the condition gives
                    // false.
                    Assert.False(wide.Match(model));
                }
            }
            finally
            {
                // Removes the registry and model files with their folder, also when an assert has
                // failed.
                Directory.Delete(folder, true);
            }
        }
    }
}
