using System;
using System.Collections.Generic;
using System.Xml;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Implements IDisposable, so dispose a model once it is no longer used.
	/// </summary>
	public interface IModel : IDisposable
	{
		event EventHandler<ObjectModelEventArgs> ObjectsAdded;
		event EventHandler<ObjectModelEventArgs> ObjectsRemoved;
		event EventHandler<ObjectModelEventArgs> ObjectsUpdated;
		event EventHandler<ModelEventArgs> BatchUpdateStarting;
		event EventHandler<ObjectModelBatchEventArgs> BatchUpdatePerformed;
		event EventHandler<ModelEventArgs> ReloadModelStarting;
		event EventHandler<ModelEventArgs> ReloadModelPerformed;
		/// <summary>
		/// OnModifiedChanged raises this event when the Modified flag changes.
		/// </summary>
		event EventHandler ModifiedChanged;

		BoundingBox3D BoundingBox { get; }
		/// <summary>
		/// Get the id of the Model.
		/// </summary>
		Guid ModelId { get; }
		/// <summary>
		/// Gets the type of the Model.
		/// </summary>
		Type ModelType { get; }
		/// <summary>
		/// Gets a flag that indicates if the model has been modified after it was loaded or saved.
		/// </summary>
		bool Modified { get; }
		
		string Name { get; }

		/// <summary>
		/// Modified reflects only changes made after the last load or save.
		/// </summary>
		void Save ();
		IObjectSet RunQuery (IQuery query);
		IObjectSet RunQueryInMemory (IQuery query);

		/// <summary>
		/// Create the default queries for the model.
		/// </summary>
		/// <returns>A list of queries.</returns>
		List<IQuery> CreateDefaultQueries ();
		
		/// <summary>
		/// Create the default queries for the model.
		/// </summary>
		/// <param name="selectAll">Indicates whether to mark all created queries as selected.</param>
		/// <returns>A list of queries.</returns>
		List<IQuery> CreateDefaultQueries (bool selectAll);

		/// <summary>
		/// Begins a batch update. Changes cause by no objects added, removed or updated
		/// events are un-done and then redone when update has ended.
		/// </summary>
		void BeginUpdate ();
		
		/// <summary>
		/// Ends a batch update. ObjectsFlagged event performed if changes occured.
		/// </summary>
		void EndUpdate ();

		/// <summary>
		/// Generic modified event firing function.
		/// </summary>
		/// <param name="e">Attached eventargs.</param>
		void OnModifiedChanged (EventArgs e);

		/// <summary>
		/// Writes the meta data that IModelFactory.CreateModel(XmlElement, basePath) reads back.
		/// Keep both sides in step, using the same basePath.
		/// </summary>
		void WriteMetaToXml (XmlWriter xmlWriter, string basePath);
	}
}
