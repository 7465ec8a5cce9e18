/*
 * Turns a user-selected set of features into segmented classification features for each reference
 * link they connect to, driven by a mapping rule table and the model's classification config.
 * Enter starts change recording, Confirm checks the config, collects the reference links and
 * downloads the classification structure, then DoSegmentation deletes the previous result,
 * generates new features per link, resolves each to a classification node and numbers them per
 * node group. Exit ends the recording, passing whether a confirm has succeeded since Enter.
 * RefreshClassificationFeatures rebuilds tags on an existing result without segmenting again, and
 * SelectMappingRule chooses the rule file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint;
using Cyvovo.Core.Application;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using System.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	public class SegmentedClassificationTool : TaskPerformerComprehensiveTool
	{
		/// <summary>
		/// Query sub-tool for the features to classify; it is created in SetupSubTools and must
		/// exist before InitializeOptions or Enter use it.
		/// </summary>
		private FeatureQueryTool m_featuresToClassifyTool;
		/// <summary>
		/// Reset in Enter, set only by a Confirm that reaches the end, and read in Exit when change
		/// recording ends.
		/// </summary>
		bool m_hasConfirmed = false;
		/// <summary>
		/// Path of the last chosen mapping rule file; it stays empty until a file is picked or a
		/// default task template supplies a directory.
		/// </summary>
		string m_lastSelectedMappingRuleFile = string.Empty;

		public SegmentedClassificationTool()
			: base( new SegmentedClassificationToolOptions(), false ) {
			// Each construction registers one task performer, paired with its own serializer
			// instance.
			TaskPerformerRegistry.Register( new SegmentedClassificationTaskPerformer( new SegmentedClassificationTaskSerializer( ) ) );
		}

		public SegmentedClassificationToolOptions Options
		{
			get
			{
				return (SegmentedClassificationToolOptions)base.Options;
			}
		}

		public override TaskPerformerVerb Verb
		{
			get
			{
				return TaskPerformerVerb.Create;
			}
		}

		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new SegmentedClassificationTaskSerializer();
		}

		/// <summary>
		/// Only the mapping rule file path is carried from the serializer into the options.
		/// </summary>
		public static void InitializeOptions( SegmentedClassificationTaskSerializer ts, SegmentedClassificationToolOptions opt ) {
			opt.MappingRuleFile = ts.MappingRuleFile;
		}

		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			var options = Options;
			QuadriModel currentModel = Helper.EnsureCurrentModel( );
			SegmentedClassificationTaskSerializer ts = (SegmentedClassificationTaskSerializer)taskSerializer;
			// Restores the saved feature query into the sub-tool before the mapping file path is
			// copied.
			SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions( ts.FeaturesToClassify, m_featuresToClassifyTool.Options, currentModel, Helper.CurrentTaskDefinition );
			InitializeOptions( ts, options );
		}

		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			m_featuresToClassifyTool = new FeatureQueryTool( "FeaturesToClassifyTool" );
		
			subTools.Add( m_featuresToClassifyTool );
		}

		/// <summary>
		/// Option changes trigger no work here; everything is computed in Confirm.
		/// </summary>
		protected override void Options_Changed(object sender, EventArgs e)
		{
		}

		protected override void Enter()
		{
			base.Enter();
			var currentModel = Helper.EnsureCurrentModel( );

			// The query sub-tool needs the model before the user can pick features from it.
			m_featuresToClassifyTool.Options.CurrentModel = currentModel;

			m_hasConfirmed = false;
			ClassificationConfig.CheckForConfig( currentModel );
			// Recording starts after the config check, and Exit always ends it.
			currentModel.BeginRecordChanges( );
		}

		protected override void Exit()
		{
			base.Exit();
			Helper.EnsureCurrentModel( ).EndRecordChanges( !m_hasConfirmed );
		}

		protected override bool CanConfirm()
		{
			// Confirm needs at least one selected feature, a non-empty mapping table and a
			// classification config on the current model.
			return base.CanConfirm()
				&& m_featuresToClassifyTool.Options.FeatureCount > 0 && Options.MappingRuleTable.Count > 0
				&& ClassificationConfig.HasConfig( this.Helper.GetCurrentModel() );
		}

		protected override void Confirm( ref bool doConfirm )
		{
			// Starts as not confirmed, so each early return below leaves the tool unconfirmed and
			// m_hasConfirmed false.
			doConfirm = false;
			if( Options.MappingRuleTable.Count == 0 ) return;
			var model = Helper.EnsureCurrentModel();
			ClassificationConfig config = ClassificationConfig.GetConfig( model );
			// DoSegmentation reads LocationFeatureWithStructCats[0] and [1], so two entries are
			// required, plus at least one functional code.
			if( config == null || config.LocationFeatureWithStructCats.Count < 2 || config.FunctionalClassificationCodes.Count < 1 ) return;
			var inputFeatures = m_featuresToClassifyTool.Options.RunCurrentQuery( true );
			var refLinks = FindRefLinks( inputFeatures );
			if( refLinks.Count == 0 ) return;
			// Waits synchronously on the download, blocking the calling thread until the
			// classification structure arrives or fails as null.
			var fSet = new ClassificationSource( ).GetClassificationsAsync( false ).GetAwaiter().GetResult();
			if( fSet == null ) {
				UserLogManager.GetLogger( GetType( ) ).Error( Resources.CannotDownloadClassificationStructure );
				return;
			}

			// The previous result, if any, is passed in so it is deleted and replaced rather than
			// duplicated.
			QuadriFeatureSet resultFeatures = DoSegmentation( inputFeatures, refLinks, GetResultFeatures( model ), Options, config, fSet );
			try {
				model.BeginBatchUpdate( );
				// Stored as an instance query so GetResultFeatures can find these features on a
				// later run or refresh.
				Helper.EnsureTaskExecution( true ).ResultQuery = QuadriFeatureQuery.CreateInstanceQuery( resultFeatures );
				SegmentedClassificationTaskSerializer ts = (SegmentedClassificationTaskSerializer)Helper.TaskSerializer;
				ts.FeaturesToClassify = m_featuresToClassifyTool.Options.SelectionQuery;
				ts.MappingRuleFile = Options.MappingRuleFile;
				m_hasConfirmed = true;
				doConfirm = true;
			} finally {
				model.EndBatchUpdate();
			}
		}

		/// <summary>
		/// Collects the distinct reference links connected to the input features; the HashSet keeps
		/// a link shared by several features only once. Example: three features, two on link A and
		/// one with no net elements, give {A} and one warning. Any number of features without
		/// connections produces just that one warning.
		/// </summary>
		public static HashSet<QuadriRefLink> FindRefLinks( QuadriFeatureSet inputFeatures ) {
			var flag = false;
			var links = new HashSet<QuadriRefLink>( );
			for( int i = 0; i < inputFeatures.Count; ++i ) {
				var netElementSet = inputFeatures.GetItemFromIndex( i ).GetConnectedNetElements();
				if(netElementSet != null && netElementSet.Count > 0) {
					for( int j = 0; j < netElementSet.Count; ++j ) {
						if( netElementSet.GetItem( j ) is QuadriRefLink refLink ) links.Add( refLink );
					}
				}
				else {
					flag = true;
				}
			}
			if( flag )
				UserLogManager.GetLogger( "SegmentedFeature" ).Warn( Resources.FeatureWithoutRefLink );
			return links;
		}

		public static QuadriFeatureSet DoSegmentation( QuadriFeatureSet inputFeatures, HashSet<QuadriRefLink> refLinks, QuadriFeatureSet prevResultFeatures, SegmentedClassificationToolOptions options, ClassificationConfig config, FeatureCatalogCustomization fSet ) {
			var model = inputFeatures.Model;
			// The first configured category supplies the location codes and the second the
			// running-number codes.
			ClassificationLocationFeatureWithStructCat locationCat = config.LocationFeatureWithStructCats[ 0 ];
			ClassificationLocationFeatureWithStructCat codeRNCat = config.LocationFeatureWithStructCats[ 1 ];
			var resultCategory = config.FindFunctionalClassificationCode( GenericClassificationNodeCategory.ResultOfPartition );
			var constructiveCategory = config.FindFunctionalClassificationCode( GenericClassificationNodeCategory.Construction );
			var functionalCategory = config.FindFunctionalClassificationCode( GenericClassificationNodeCategory.Function );
			// The generator is given every attribute type id it writes, taken from the two
			// location categories, the three functional categories and the config.
			CoClassFeatureGenerator gen = new CoClassFeatureGenerator( locationCat.FeatureTypeId, locationCat.CodeAttrTypeId, locationCat.CodeRunningNumberAttrTypeId, codeRNCat.FeatureTypeId, codeRNCat.CodeAttrTypeId, codeRNCat.CodeRunningNumberAttrTypeId, config.CoClassFeatureTypeId, functionalCategory.MappedCodeATypeId, constructiveCategory.MappedCodeATypeId, resultCategory.MappedCodeATypeId, locationCat.MappedCodeRunningNumberAttrTypeId, codeRNCat.MappedCodeRunningNumberAttrTypeId, resultCategory.MappedRNATypeId, codeRNCat.MappedCodeAttrTypeId, locationCat.MappedCodeAttrTypeId );
			// Attribute ids and mapping rows must all be registered before AddCoClassFeatures
			// runs.
			foreach( var attrId in options.AttrPaths ) {
				gen.AddAttrId( attrId );
			}
			foreach( var mappingRuleEntry in options.MappingRuleTable ) {
				gen.AddMapping( mappingRuleEntry.EntityCode, mappingRuleEntry.SpaceCode, mappingRuleEntry.SpaceRN, mappingRuleEntry.FunctionalCode, mappingRuleEntry.ConstructiveCode, mappingRuleEntry.ComponentCode, mappingRuleEntry.ComponentRN, mappingRuleEntry.FeatureTypeId, mappingRuleEntry.AttrValues );
			}
			try {
				model.BeginUpdate( );
				// delete the previously segmented classification
				if( prevResultFeatures != null ) prevResultFeatures.DeleteFeatures( );
				// New features are gathered in a fresh set, which becomes the return value.
				QuadriFeatureSet resultFeatures = model.Project.GetEmptyFeatureSet();
				foreach( var refLink in refLinks ) {
					// A link with no locational classification objects is logged by name and
					// skipped; the remaining links are still processed.
					if( !gen.AddCoClassFeatures( refLink, inputFeatures, resultFeatures ) ) {
						UserLogManager.GetLogger( "SegmentedFeature" ).WarnFormat( Resources.No_Locational_Classification_Objects_Are_Found, ApplicationBase.Instance.ObjectInfoProvider.GetObjectName( refLink ) );
					}
				}
				var assign = new AssignCoClassTag( fSet, config );
				Dictionary<GenericClassificationNode, QuadriFeatureSet> groupFeatureByComponentNodes = new Dictionary<GenericClassificationNode, QuadriFeatureSet>();
				// Each generated feature is resolved to a classification node and grouped by it,
				// so numbering can run once all groups are complete.
				for( int i = 0; i < resultFeatures.Count; ++i )
					ApplyClassificationStruct( resultFeatures.GetItemFromIndex( i ), resultCategory.MappedCodeATypeId, resultCategory.CatId, codeRNCat.MappedCodeAttrTypeId, codeRNCat.CategoryId, functionalCategory.MappedCodeATypeId, functionalCategory.CatId, constructiveCategory.MappedCodeATypeId, constructiveCategory.CatId, fSet, config, assign, groupFeatureByComponentNodes );
				// Running numbers are assigned only after every feature is grouped, so each group
				// is numbered as a whole.
				ApplyRunningNumber( groupFeatureByComponentNodes, assign, config );

				return resultFeatures;
			} finally {
				// The update is closed even when generation throws, and also after the return
				// inside the try.
				model.EndUpdate();
			}
		}

		/// <summary>
		/// Uses the first functional code whose category is Function; its running-number attribute
		/// numbers every group, then each feature's tag is rebuilt. With no Function code, nothing
		/// is numbered or tagged here.
		/// </summary>
		private static void ApplyRunningNumber( Dictionary<GenericClassificationNode, QuadriFeatureSet> groupFeatureByComponentNodes, AssignCoClassTag assignTag, ClassificationConfig config) {
			foreach( var classificationCode in config.FunctionalClassificationCodes ) {
				if( GenericClassificationNode.CategoryIdentifierToEnum( classificationCode.CatId ) == GenericClassificationNodeCategory.Function ) {
					foreach( var pair in groupFeatureByComponentNodes ) {
						CoClassFeatureGenerator.SetRunningNumber( pair.Value, classificationCode.MappedRNATypeId );
						for( int i = 0; i < pair.Value.Count; ++i ) {
							QuadriFeatureItem feature = pair.Value.GetItemFromIndex( i );
							// The tag is built after SetRunningNumber so it reflects the newly
							// written numbers.
							var tag = assignTag.BuildCoClassTag( feature, prependClassificationTags: true );
							// An empty tag leaves the feature's name and tag attribute unchanged.
							if( !string.IsNullOrEmpty( tag ) ) {
								feature.Name = tag;
								var attrSet = feature.FeatureType.AttributeTypes;
								ModelUtil.SetAttributeValue( feature.Attributes, attrSet, config.ClassificationTag, tag );
							}
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Resolves a generated feature to a classification node from its result code plus optional
		/// space, functional and constructive codes keyed by category id. A feature without the
		/// result code attribute is left untouched.
		/// </summary>
		private static void ApplyClassificationStruct( QuadriFeatureItem feature, int codeAttrId, string codeCategoryId, int spaceCodeId, string spaceCodeCategoryId, int functionalCodeId, string functionalCodeCategoryId, int constructiveCodeId, string constructiveCodeCategoryId, FeatureCatalogCustomization fSet, ClassificationConfig config, AssignCoClassTag assignTag, Dictionary<GenericClassificationNode, QuadriFeatureSet> groupFeatureByComponentNodes ) {
			var attrSet = feature.Attributes;
			if( attrSet.TryGetAttribute( codeAttrId, out var attrObj ) ) {
				var code = attrObj.GetValue().ToString();
				// Stays null when none of the three qualifying attributes is present, so the
				// lookup uses the code alone.
				Dictionary<string, string> spaceFunctionConstructCode = null;
				if( attrSet.TryGetAttribute( spaceCodeId, out attrObj ) ) {
					spaceFunctionConstructCode = new Dictionary<string, string> {
						{ spaceCodeCategoryId, attrObj.GetValue().ToString() }
					};
				}
				if( attrSet.TryGetAttribute( functionalCodeId, out attrObj ) ) {
					if( spaceFunctionConstructCode == null ) spaceFunctionConstructCode = new Dictionary<string, string>();
					// The three category ids are expected to differ, since Dictionary.Add throws
					// ArgumentException on a repeated key.
					spaceFunctionConstructCode.Add( functionalCodeCategoryId, attrObj.GetValue().ToString() );
				}
				if( attrSet.TryGetAttribute( constructiveCodeId, out attrObj ) ) {
					if( spaceFunctionConstructCode == null ) spaceFunctionConstructCode = new Dictionary<string, string>();
					spaceFunctionConstructCode.Add( constructiveCodeCategoryId, attrObj.GetValue().ToString() );
				}
				var node = fSet.FindNodeByCode( code, spaceFunctionConstructCode );
				if( node != null ) {
					config.ApplyFunctionalNodes( node, feature, false, typeIndex: 1 );
					// Features that resolve to the same node share one set, which
					// ApplyRunningNumber numbers as a group.
					if( !groupFeatureByComponentNodes.TryGetValue( node, out QuadriFeatureSet featureSet ) ) {
						featureSet = feature.Project.GetEmptyFeatureSet();
						groupFeatureByComponentNodes.Add( node, featureSet );
					}
					featureSet.AddItem( feature );
				}
				// Unresolved features join no group and skip ApplyRunningNumber, so their tag is
				// written here instead.
				if( node == null ) {
					var tag = assignTag.BuildCoClassTag( feature, prependClassificationTags: true );
					if( !string.IsNullOrEmpty( tag ) ) {
						feature.Name = tag;
						var attrTypeSet = feature.FeatureType.AttributeTypes;
						ModelUtil.SetAttributeValue( attrSet, attrTypeSet, config.ClassificationTag, tag );
					}
				}
				// Runs for every feature that has the code attribute; the node passed may be null.
				ModelUtil.SetCoClassSource( feature, node, null, null );
				ModelUtil.SetPhase( feature );
			}
		}

		/// <summary>
		/// Null when the task has no previous result query, which makes DoSegmentation skip
		/// deletion.
		/// </summary>
		protected QuadriFeatureSet GetResultFeatures( QuadriModel model ) {
			var query = Helper.CurrentTaskResultQuery;
			return query == null ? null : model.Project.GetFeatures( query, true );
		}

		/// <summary>
		/// Refresh needs an earlier result and a classification config on the current model.
		/// </summary>
		public bool CanRefreshClassificationFeatures() {
			return Helper.CurrentTaskResultQuery != null && ClassificationConfig.HasConfig( this.Helper.GetCurrentModel() );
		}

		/// <summary>
		/// Rebuilds the name and tag attribute of existing result features from the current
		/// classification structure without segmenting again, and clears the node in their source.
		/// </summary>
		[ActionMethod( "RefreshClassificationFeatures", AllowedToRunMethodName = "CanRefreshClassificationFeatures" )]
		public void RefreshClassificationFeatures( ) {
			var model = Helper.EnsureCurrentModel();
			var resultFeatures = GetResultFeatures( model );
			if( resultFeatures != null ) {
				var fSet = new ClassificationSource().GetClassificationsAsync( false ).GetAwaiter().GetResult();
				if( fSet == null ) {
					UserLogManager.GetLogger( GetType( ) ).Error( Resources.CannotDownloadClassificationStructure );
					return;
				}
				try {
					model.BeginUpdate( );
					var config = ClassificationConfig.GetConfig( model );
					var assign = new AssignCoClassTag( fSet, config );
					for( int i = 0; i < resultFeatures.Count; ++i ) {
						QuadriFeatureItem feature = resultFeatures.GetItemFromIndex( i );
						var tag = assign.BuildCoClassTag( feature, prependClassificationTags: true );
						if( !string.IsNullOrEmpty( tag ) ) {
							feature.Name = tag;
							var attrSet = feature.FeatureType.AttributeTypes;
							ModelUtil.SetAttributeValue( feature.Attributes, attrSet, config.ClassificationTag, tag );
						}
						// Runs even when the tag is empty.
						ModelUtil.SetCoClassSource( feature, null, null, null );
					}
				} finally {
					model.EndUpdate();
				}
			}
		}

		public bool CanSelectMappingRule() {
			// Choosing a mapping file is unavailable while the tool is in Prepare mode.
			return Mode != ToolMode.Prepare;
		}

		[ActionMethod( "SelectMappingRule", AllowedToRunMethodName = "CanSelectMappingRule" )]
		public void SelectMappingRule( ) {
			// Default setting: if a default task template is found, use its directory as default for the file dialog
			if( string.IsNullOrEmpty( m_lastSelectedMappingRuleFile ) ) {
				var categories = TemplateManager.CreateCategoryFromInfo( NovapointConfiguration.GetTaskTemplateInfos( this.Tag ), Model.Project.FeatureCatalogue.AllStandards );
				Template defaultTemplate = null;
				if( categories != null && categories.TemplateItems.Count > 0 ) {
					foreach( var template in categories.Templates ) {
						// The first template that is both flagged as default and allowed to be
						// default wins.
						if( Tasks.TaskTemplateHelper.IsDefaultTemplate( template.SourceFile ) && template.CanBeDefaultTemplate ) {
							defaultTemplate = template;
							break;
						}
					}
				}
				if( defaultTemplate != null ) {
					string dir = Path.GetDirectoryName( defaultTemplate.SourceFile );
					// The suggested path is a fixed file name inside the default template's
					// directory; it only seeds the dialog.
					m_lastSelectedMappingRuleFile = Path.Combine( dir, "SegmentedClassificationMappingRule.xml" );
				}
			}

			OpenFileDialog ofd = new OpenFileDialog( ) {
				Filter = Resources.SEL_MAPPING_FILE_FILTER,
				Title = Resources.SEL_MAPPING_FILE,
				FileName = Path.GetFileName( m_lastSelectedMappingRuleFile ),
				Multiselect = false,
				InitialDirectory = Path.GetDirectoryName( m_lastSelectedMappingRuleFile ),
			};
			// A cancelled dialog keeps both the remembered path and the options unchanged.
			if( ofd.ShowDialog( ApplicationBase.Instance.MainForm ) == DialogResult.OK ) {
				(this.m_lastSelectedMappingRuleFile) = ofd.FileName;
				Options.MappingRuleFile = m_lastSelectedMappingRuleFile;
			}
		}
	}
}
