using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Central service for models, model factories, queries and connection clients. It raises
	/// events that span all models.
	/// </summary>
	public interface IDataManager : IService
	{
		IObjectSet RunQuery (IQuery query);
		IObjectSet RunQueryInMemory (IQuery query);
		Collection<IObjectSet> RunQueries (Collection<IQuery> queries);
		/// <summary>
		/// Factories are identified either by class id string or by Type, and the overloads below
		/// accept both forms.
		/// </summary>
		IModelFactory CreateModelFactory (string classID);
		void DestroyModelFactory (IModelFactory factory);
		bool IsFactoryRegistered (IModelFactory factory);
		bool IsFactoryRegistered (string classID);
		void RegisterModelFactory (IModelFactory factory);
		void UnregisterModelFactory (IModelFactory factory);
		IModel CreateModel (IModelArgs args);
		IModel CreateModel (XmlElement element, string basePath);
		void DestroyModel (IModel model);
		void ReloadModel (IModel model);
		IModel ActiveModel { get; }
		ModelSet CurrentModelSet { get; set; }
		System.Collections.Generic.ICollection<IModel> Models { get; }
		List<Type> FindSupportedModels ();
		/// <summary>
		/// Looks up a model by its ModelId. ModelExists answers the same question as a bool.
		/// </summary>
		IModel FindModel (Guid id);
		IModelFactory FindFactoryByType (Type type);
		IModelFactory FindFactoryByType (string classID);
		IModelFactory FindFactoryForModelType (Type type);
		IModelFactory FindFactoryForModelType (string classID);
		/// <summary>
		/// Searches by class name, not by class id like the overload above.
		/// </summary>
		IModelFactory FindFactoryForModelTypeName (string className);
		/// <summary>
		/// Returns true of the model type is supported by any of the model factories that has been read.
		/// </summary>
		/// <param name="modelType">The type of the model.</param>
		/// <returns>True if the model type is supported.</returns>
		bool IsModelSupported (Type modelType);
		/// <summary>
		/// Returns true of the model type is supported by any of the model factories that has been read.
		/// </summary>
		/// <param name="modelClassID">The class id of the model type.</param>
		/// <returns>True if the model type is supported.</returns>
		bool IsModelSupported (string modelClassID);
		bool ModelExists (Guid modelId);

		/// <summary>
		/// Begins a batch update. Changes cause by no objects added, removed or updated
		/// events are un-done and then redone when update has ended. Model reload starting, 
		/// performing are also done properly.
		/// </summary>
		void BeginUpdate ();
		
		/// <summary>
		/// Ends a batch update.
		/// </summary>
		void EndUpdate ();

		/// <summary>
		/// Call in pairs with EndExternalUpdate, including on failure paths.
		/// WaitWhileExternalUpdating waits for the update to finish.
		/// </summary>
		void BeginExternalUpdate ();
		void EndExternalUpdate ();

		/// <summary>
		/// Registered clients. GetConnectionServiceClient picks one by its ServiceClientType
		/// string.
		/// </summary>
		ICollection<IConnectionServiceClient> ConnectionServiceClients { get; }

		IConnectionServiceClient GetConnectionServiceClient (string connectionServiceClientType);


		event EventHandler<ObjectModelEventArgs> ObjectsAdded;
		event EventHandler<ObjectModelEventArgs> ObjectsRemoved;
		event EventHandler<ObjectModelEventArgs> ObjectsUpdated;
		event EventHandler<ModelEventArgs> ModelAdded; 
		event EventHandler<ModelEventArgs> ModelRemoved; 
		event EventHandler ActiveModelChanged;
		event EventHandler<ModelEventArgs> BatchUpdateStarting;
		/// <summary>
		/// This carries a ModelListEventArgs, while IModel.BatchUpdatePerformed uses
		/// ObjectModelBatchEventArgs. Handlers differ between the two.
		/// </summary>
		event EventHandler<ModelListEventArgs> BatchUpdatesPerformed;
		event EventHandler<ModelEventArgs> ModelReloadStarting;
		event EventHandler<ModelEventArgs> ModelReloadPerformed;
		event EventHandler CurrentModelSetChanged;
		event EventHandler ExternalUpdateStarting;
		event EventHandler ExternalUpdatePerformed;

		/// <summary>
		/// Wait until external updating is finished.
		/// </summary>
		/// <returns>True if the function returned because it was finished updating and not because of timeout.</returns>
		bool WaitWhileExternalUpdating ();
		
		/// <summary>
		/// Wait until external updating is finished.
		/// </summary>
		/// <param name="timeout">A timeout in milliseconds.</param>
		/// <returns>True if the function returned because it was finished updating and not because of timeout.</returns>
		bool WaitWhileExternalUpdating (int timeout);
		}
}
