using System;
using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.Quadri;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Makes a workset of the objects of a project downloaded from the model server: the workset's model (made when
    /// there is none) gets the objects, each with a new id.
    /// </summary>
    public class DownloadedModelOperation
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(DownloadedModelOperation));

        private readonly string m_QuadriModelFullName;
        private readonly int m_ProjectId;
        private readonly string m_QmmName;

        /// <param name="quadriModelFullName">The workset's model, without its extension.</param>
        /// <param name="projectId">The project on the server.</param>
        /// <param name="qmmName">The server's web application.</param>
        public DownloadedModelOperation(string quadriModelFullName, int projectId, string qmmName)
        {
            m_QuadriModelFullName = quadriModelFullName;
            m_ProjectId = projectId;
            m_QmmName = qmmName;
        }

        /// <summary>
        /// Reads the downloaded objects into the workset's model and saves it; the download file is removed after.
        /// </summary>
        /// <param name="attributes">Where the workset lies.</param>
        /// <param name="geoSRID">0 asks for the objects' heights to be checked, -1 not; the engine's importer checks
        /// none.</param>
        public void LoadFrom(ProjectFolderAttributesStore attributes, int geoSRID)
        {
            if (!File.Exists(attributes.ModelFileName))
            {
                using (QuadriModel.Info modelInfo = QuadriModel.Info.CreateNew(attributes.ModelFileName, QuadriModelCategory.Workset, ApplicationBase.ApplicationVersion, QuadriModel.CurrentModelVersion))
                {
                    modelInfo.InternalStreamVersion = QuadriModel.Info.GetCompiledInternalStreamVersion();
                    // A new workset is made with the feature catalogue of the server's model schema (the configured one
                    // where the server names none).
                    TypeRegistryInfoWrapper catalogue = ServerManagerFactory.Instance().getTypeRegistryInfo();
                    QuadriModel.CreateNew(attributes.ModelFileName, new QuadriProjectCreateArgs { TypeRegistryId = catalogue == null ? 0 : catalogue.Id },
                        QuadriModelCategory.Server, modelInfo).Dispose();
                }
            }
            if (!File.Exists(attributes.DownloadFileName))
            {
                m_Log.InfoFormat("Project {0} of {1} downloaded no objects to {2}", m_ProjectId, m_QmmName, m_QuadriModelFullName);
                return;
            }

            using (QuadriModel model = QuadriModel.CreateFromExisting(attributes.ModelFileName))
            {
                model.BeginUpdate();
                bool imported;
                try
                {
                    imported = XmlImporter.ImportProject(model.Project.ProjectPtr, attributes.DownloadFileName);
                }
                finally
                {
                    model.EndUpdate();
                }
                if (!imported)
                {
                    throw new InvalidDataException(string.Format("The objects of project {0} downloaded to {1} could not be read", m_ProjectId, attributes.DownloadFileName));
                }
                model.Save(false);
            }
            File.Delete(attributes.DownloadFileName);
        }
    }
}
