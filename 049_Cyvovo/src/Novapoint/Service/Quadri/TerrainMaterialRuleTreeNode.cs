/*
 * A condition rule node that keeps a list of terrain material type handlers built while reading
 * XML. Each child element named TerrainMaterialTypeHandler is turned into a handler, and then the
 * whole element is passed to the base reader.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.IO;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class TerrainMaterialRuleTreeNode : ConditionRuleNode
	{
		private List<TerrainMaterialTypeHandler> materialTypes;

		public TerrainMaterialRuleTreeNode()
		{
			MaterialTypes = new List<TerrainMaterialTypeHandler>();
		}

		public override void ReadFromXML( XmlElement xmlElement, RuleTreeReadArgsBase readArgs )
		{
			foreach(XmlNode child in xmlElement.ChildNodes )
			{
				// LocalName ignores any namespace prefix, and the comparison is exact, so a child
				// element with different casing is skipped.
				if( 0 == child.LocalName.CompareTo("TerrainMaterialTypeHandler") )
				{
					ReadTerrainMaterialHandlerFromXML( child );
				}
			}
			base.ReadFromXML (xmlElement, readArgs);
		}


		public List<TerrainMaterialTypeHandler> MaterialTypes
		{
			get
			{
				return (materialTypes);
			}
			set
			{
				materialTypes = value;
			}
		}


		private void ReadTerrainMaterialHandlerFromXML(XmlNode xmlNode )
		{
			foreach( XmlAttribute context in xmlNode.Attributes )
			{
				if( 0 == context.Name.CompareTo("ClassID") )
				{
					Type type = Type.GetType( context.Value );
					if( null == type ) break;
					// Each ClassID attribute gives the handler's type name, which must be a
					// TerrainMaterialTypeHandler with a public parameterless constructor. A name
					// that does not resolve stops the attribute scan, so that element adds no
					// handler.
					TerrainMaterialTypeHandler service = (TerrainMaterialTypeHandler)type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);   
					service.ReadFromXML( xmlNode );
					MaterialTypes.Add( service );
				}
			}
		}

	}
}
