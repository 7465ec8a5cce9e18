using System;
using System.Xml;
using Cyvovo.Core.IO;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface implemented by Model factories. A Model factory is
	/// the object creator for Model objects.
	/// </summary>
	public interface IModelFactory
	{
		/// <summary>
		/// The Model type supported by the Model factory.
		/// </summary>
		Type ModelType { get; }

		/// <summary>
		/// Crate a Model object.
		/// </summary>
		/// <param name="args">Object for arguments related to the specific Model.</param>
		/// <returns>A Model object.</returns>
		IModel CreateModel (IModelArgs args);

		/// <summary>
		/// Create a Model object.
		/// </summary>
		/// <param name="element">The XML element containing the Model meta data.</param>
		/// <param name="basePath">The base path for all files read by the Model.</param>
		/// <returns>A Model object.</returns>
		IModel CreateModel (XmlElement element, string basePath);

    /// <summary>
    /// Creates a IConnection of the specified connectionType.
    /// </summary>
    /// <param name="connectionType">The connectionType of the connection to create.</param>
    /// <returns>The newly created connection instance.</returns>
    IConnection CreateConnection(ConnectionTypes connectionType);
	}
}
