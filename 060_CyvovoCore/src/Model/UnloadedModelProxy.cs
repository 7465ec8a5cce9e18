using System;
using System.Collections.Generic;
using System.Xml;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Stands in a model set for a model that is not loaded (unloaded by the user, or failed to
    /// load): it keeps the model's element of the model set file, so the set is saved with the
    /// model still in it and the model can be loaded again from it. It holds no objects.
    /// </summary>
    public class UnloadedModelProxy : ObjectModel
    {
        private const string ATTR_NAME = "name";
        private const string ATTR_MODEL_ID = "modelid";

        /// <summary>Initializes a proxy from a model's element of the model set file.</summary>
        /// <param name="modelElement">The model's element.</param>
        /// <param name="message">Why the model is not loaded; empty when it was unloaded.</param>
        /// <param name="basePath">The folder the model's file paths are relative to.</param>
        public UnloadedModelProxy(XmlElement modelElement, string message, string basePath)
        {
            ModelElement = modelElement;
            Message = message;
            BasePath = basePath;

            // The proxy keeps the id the model is saved with, so the set still finds it by id.
            Guid modelId;
            if (modelElement != null && Guid.TryParse(modelElement.GetAttribute(ATTR_MODEL_ID), out modelId))
                ModelId = modelId;
        }

        /// <summary>Initializes a proxy for a loaded model, from the element the model writes of itself.</summary>
        /// <param name="model">The model to unload.</param>
        /// <param name="message">Why the model is not loaded; empty when it was unloaded.</param>
        /// <param name="basePath">The folder the model's file paths are relative to.</param>
        public UnloadedModelProxy(IModel model, string message, string basePath)
            : this(WriteModelElement(model, basePath), message, basePath)
        {
            ModelId = model.ModelId;
        }

        /// <summary>Gets the model's element of the model set file.</summary>
        public XmlElement ModelElement { get; private set; }

        /// <summary>Gets why the model is not loaded; empty when it was unloaded.</summary>
        public string Message { get; private set; }

        /// <summary>Gets the folder the model's file paths are relative to.</summary>
        public string BasePath { get; private set; }

        /// <summary>Gets the name of the model, as its element gives it.</summary>
        public override string Name
        {
            get
            {
                if (ModelElement == null)
                    return string.Empty;

                string name = ModelElement.GetAttribute(ATTR_NAME);
                return string.IsNullOrEmpty(name) ? ModelElement.Name : name;
            }
        }

        /// <summary>Gets an empty box: the proxy holds no objects.</summary>
        public override BoundingBox3D BoundingBox
        {
            get { return new BoundingBox3D(); }
        }

        /// <summary>Does nothing: the model's file is not open, so there is nothing to save.</summary>
        public override void Save()
        {
        }

        /// <summary>Gives no result: the proxy holds no objects.</summary>
        public override IObjectSet RunQuery(IQuery query)
        {
            return null;
        }

        /// <summary>Gives no result: the proxy holds no objects.</summary>
        public override IObjectSet RunQueryInMemory(IQuery query)
        {
            return null;
        }

        /// <summary>Gives no queries: the proxy holds no objects.</summary>
        public override List<IQuery> CreateDefaultQueries(bool selectAll)
        {
            return new List<IQuery>();
        }

        /// <summary>Writes the model's element back as it was read.</summary>
        public override void WriteMetaToXml(XmlWriter xmlWriter, string basePath)
        {
            if (ModelElement != null)
                ModelElement.WriteTo(xmlWriter);
        }

        private static XmlElement WriteModelElement(IModel model, string basePath)
        {
            var document = new XmlDocument();
            using (XmlWriter writer = document.CreateNavigator().AppendChild())
                model.WriteMetaToXml(writer, basePath);
            return document.DocumentElement;
        }
    }
}
