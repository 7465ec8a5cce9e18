/*
 * Groups, as public fields with no behaviour, features and summary lists keyed by integer, an
 * alignment, an interpreter, template info and a result list.
 */
using Cyvovo.Novapoint.Core;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	internal class QFuncParam
	{
		public Dictionary<int, List<QuadriFeatureItem>> Features;
		public QuadriAlignment Alignment;
		public QuantityDefinitionInterpreter Interperter;
		public QuantityTemplateInfo TemplateInfo;
		public List<Model.IElement> Result;
		public Dictionary<int, List<SummaryQuantityInfo>> DiffQuatities;
	}
}
