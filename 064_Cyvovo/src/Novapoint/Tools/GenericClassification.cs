/*
 * Data contracts for a classification tree read from and written to JSON by
 * GenericClassificationHelper. A root carries identifying metadata and top-level nodes. Each node
 * carries a code, a name, descriptive links and an attribute type ID, and nests further nodes
 * through its own Children. The Order values fix member order in the output. EmitDefaultValue =
 * false leaves out members holding null or zero, so an Id of 0 never appears in the JSON.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Cyvovo.Novapoint.Tools
{
    [DataContractAttribute()]
    public class GenericClassification
    {
        [DataMember(Name = "Id", Order = 1, EmitDefaultValue = false)]
        public Int32 Id { get; set; }

        [DataMember (Name="Version", Order = 2, EmitDefaultValue = false)]
        public string Version { get; set; }

        [DataMember (Name="Name", Order = 3, EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember (Name="Description", Order = 4, EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember (Name="SourceFeatureCatalog", Order = 5, EmitDefaultValue = false)]
        public string SourceFeatureCatalog { get; set; }

        /// <summary>
        /// The initializer gives new instances an empty list. DataContractJsonSerializer does not
        /// run constructors or initializers, so a deserialized root whose JSON has no "Children"
        /// member holds null here.
        /// </summary>
        [DataMember (Name="Children", Order = 6, EmitDefaultValue = false)]
        public List<GenericClassificationNode> Children { get; set; } = new List<GenericClassificationNode>();
        
       

    }

    [DataContractAttribute()]
    public class GenericClassificationNode
    {
        [DataMember (Name="Id", Order = 1, EmitDefaultValue = false)]
        public int Id { get; set; }

        [DataMember (Name="Name", Order = 2, EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// GenericClassificationHelper puts the code at the front of the task title and uses it as
        /// the string value the node's query must equal.
        /// </summary>
        [DataMember (Name="Code", Order = 3, EmitDefaultValue = false)]
        public string Code { get; set; }

        [DataMember (Name="Description", Order = 4, EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember (Name="DescriptionUrl", Order = 5, EmitDefaultValue = false)]
        public string DescriptionUrl { get; set; }

        [DataMember(Name = "DetailsLink", Order = 6, EmitDefaultValue = false)]
        public string DetailsLink { get; set; }

        [DataMember(Name = "CategoryId", Order = 7, EmitDefaultValue = false)]
        public string CategoryId { get; set; }

        /// <summary>
        /// This is the ID of the attribute that the node's query compares against Code. Because of
        /// EmitDefaultValue, a value of 0 is left out of the JSON.
        /// </summary>
        [DataMember(Name = "CodeAttributeTypeId", Order = 8, EmitDefaultValue = false)]
        public int CodeAttributeTypeId { get; set; }

        [DataMember (Name="Children", Order = 9, EmitDefaultValue = false)]
        public List<GenericClassificationNode> Children { get; set; } = new List<GenericClassificationNode>();
    }
}
