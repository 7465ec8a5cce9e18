/*
 * Binds a QuadriModel, the grid setup that shows it, its selection and the main-model flag for use
 * by grid rows. The constructor rejects a null model, grid setup or selection. The feature type
 * index is optional, and when none is given it falls back to the model's project.
 */
using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI;

internal class ModelQuerySetup
{
	private readonly IFeatureTypeIndex m_FeatureTypeIndex;

	public QuadriModel Model { get; }

	public QueryGridSetupBase GridSetup { get; }

	public QuadriSelection Selection { get; }

	public bool IsMainModel { get; }

	public IFeatureTypeIndex FeatureTypeIndex => m_FeatureTypeIndex ?? ((IFeatureTypeIndex)Model.Project);

	public ModelQuerySetup(QuadriModel model, QueryGridSetupBase gridSetup, QuadriSelection selection, bool isMainModel, IFeatureTypeIndex featureTypeIndex = null)
	{
		if (model == null)
		{
			throw new ArgumentNullException("model");
		}
		if (gridSetup == null)
		{
			throw new ArgumentNullException("gridSetup");
		}
		if (selection == null)
		{
			throw new ArgumentNullException("selection");
		}
		Model = model;
		GridSetup = gridSetup;
		Selection = selection;
		IsMainModel = isMainModel;
		m_FeatureTypeIndex = featureTypeIndex;
	}
}
