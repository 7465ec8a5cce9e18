/*
 * Carries a model, its query and the main-model flag; LocationGridSetup keeps only pairs holding a
 * QuadriModel and a QuadriSelection.
 */
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI;

public class ModelQueryPair
{
	public ObjectModel Model { get; set; }

	public IQuery Query { get; set; }

	public bool IsMainModel { get; set; }

	public ModelQueryPair(ObjectModel model, IQuery query, bool isMainModel)
	{
		Model = model;
		Query = query;
		IsMainModel = isMainModel;
	}
}
