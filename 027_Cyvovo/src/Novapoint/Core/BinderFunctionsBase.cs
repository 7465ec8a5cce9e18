/*
 * Serializes the binder to and from XML and builds each model entry from its XML element.
 * WriteToXml emits a Binder root with a version attribute, a ModelGroup of per-model metadata, the
 * active model id and the opened presentations. ReadFromXml clears the models and dispatches by
 * major version to a reader for the older WorksetGroup layout or the ModelGroup layout. The
 * version 2 reader passes each element through CreateModelFromXml, which can upgrade a model file
 * and retry, and falls back to an unloaded proxy so a failing model keeps its place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress.Obsolete;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    public partial class Binder
    {
        private void WriteToXml(XmlWriter xmlWriter)
        {
            // Create XML of the binder.
            xmlWriter.WriteStartElement("Binder");

            // m_BinderVersion is a static field the constructor sets to 2.2, so a file written
            // here is read back through the version 2 reader.
            xmlWriter.WriteAttributeString("version", m_BinderVersion.ToString());

            xmlWriter.WriteStartElement("ModelGroup");
            using (IEnumerator<IModel> models = Models.GetEnumerator())
            {
                while (models.MoveNext())
                {
                    // Each entry in Models, including unloaded proxies, writes its own metadata
                    // element and receives the binder's directory as its base path.
                    models.Current.WriteMetaToXml(xmlWriter, m_FileInfo.Directory.FullName);
                }
            }
            xmlWriter.WriteEndElement();

            // ActiveModel here is the QuadriModel-typed property, so when the active model is not
            // a QuadriModel the cast yields null and no ActiveModel element is written; on reload
            // the binder then has no active model.
            if (null != ActiveModel)
            {
                xmlWriter.WriteStartElement("ActiveModel");
                xmlWriter.WriteString(ActiveModel.ModelId.ToString("B"));
                xmlWriter.WriteEndElement();
            }

            OpenedPresentationTaskList openedPresentationTaskList = m_OpenedPresentationTaskList;
            if (null != openedPresentationTaskList)
            {
                openedPresentationTaskList.WriteToXML(xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The version attribute picks the reader: for example, "1.0" goes to the workset reader,
        /// "2.2" and "2.5" go to the version 2 reader (the latter with a warning), and "3.0"
        /// throws.
        /// </summary>
        private void ReadFromXml(
            XmlElement binderNode,
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback,
            BinderProgressReport progressCallback)
        {
            // Clearing first makes a reload replace the current models instead of appending to
            // them.
            Models.Clear();

            // A missing version attribute yields an empty string, which the Version constructor
            // rejects with an exception that propagates out of Load.
            Version version = new Version(binderNode.GetAttribute("version"));
            if (version.Major == 1)
            {
                // The version 1 reader takes no upgrade callback, so models in that layout are not
                // upgraded here.
                ReadFromXmlVer10(binderNode, loadingFailedCallback, progressCallback);
            }
            else if (version.Major == 2)
            {
                if (version.Minor > 2)
                {
                    m_Log.Warn(String.Format("Binder version is {0} and the current build only support storing {1}", version, m_BinderVersion));
                }
                ReadFromXmlVer2(binderNode, loadingFailedCallback, modelUpgradeCallback, progressCallback);
            }
            else
            {
                throw new ArgumentException(String.Format("Unsupported binder version {0}", version), "binderNode");
            }
        }


        /// <summary>
        /// Each element under ModelGroup adds exactly one entry, since CreateModelFromXml returns a
        /// proxy when a model cannot be loaded.
        /// </summary>
        private void ReadFromXmlVer2(XmlElement binderNode,
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback,
            BinderProgressReport progressCallback)
        {
            if (null != binderNode)
            {
                XmlNodeList modelElements = binderNode.SelectNodes(String.Format("{0}/*", "ModelGroup"));
                string basePath = System.IO.Path.GetDirectoryName(this.Filename);

                Guid activeModelId = Guid.Empty;
                XmlNode activeModelIdNode = binderNode.SelectSingleNode("ActiveModel");
                if (null != activeModelIdNode)
                {
                    string modelId = activeModelIdNode.InnerText;
                    // A missing, blank or non-Guid ActiveModel value leaves activeModelId empty,
                    // which later means no active model.
                    if (string.IsNullOrWhiteSpace(modelId) || !Guid.TryParse(modelId, out activeModelId))
                    {
                        activeModelId = Guid.Empty;
                    }
                }

                foreach (XmlNode node in modelElements)
                {
                    XmlElement modelElement = node as XmlElement;
                    if (null != modelElement)
                    {
                        IModel model = CreateModelFromXml(modelElement, basePath, loadingFailedCallback, modelUpgradeCallback, progressCallback);
                        Models.Add(model);

                        String modelid = modelElement.GetAttribute("modelid");

                        Guid pmId;
                        if (!String.IsNullOrWhiteSpace(modelid) && Guid.TryParse(modelid, out pmId))
                        {
                            // When the stored modelid differs from the id the loaded model
                            // reports, the active id is remapped so the selection follows this
                            // entry; for example, if stored id A is active and the model loads
                            // with id B, then B becomes active.
                            if (pmId != model.ModelId)
                            {
                                // this is a new copy of an already known model give it a new
                                // ModelId and save the binder immediately to update the model atributes
                                if (pmId == activeModelId)
                                {
                                    activeModelId = model.ModelId;
                                }
                                Modified = true;
                                // Setting m_KeepModifiedAfterLoad stops Load's finally block from
                                // clearing Modified, so the binder stays dirty until a save
                                // records the new ids.
                                m_KeepModifiedAfterLoad = true;
                            }
                        }
                    }
                }

                IModel activeModel;
                if (Guid.Empty == activeModelId)
                {
                    activeModel = null;
                }
                else
                {
                    activeModel = FindModel(activeModelId);
                }

                // Assigning base.ActiveModel directly bypasses this class's setter, which would
                // set Modified.
                base.ActiveModel = activeModel;

                // Rebuilds the presentation list from the stored XML, replacing the one created in
                // the constructor.
                m_OpenedPresentationTaskList = new OpenedPresentationTaskList(this, binderNode);
            }
            else
            {
                throw new ArgumentNullException("binderNode");
            }
        }

        /// <summary>
        /// Reads the older WorksetGroup/Workset layout through the QuadriModel factory directly;
        /// unlike the version 2 reader, a model that fails or yields null is reported through the
        /// callback and left out of the binder rather than kept as a proxy.
        /// </summary>
        private void ReadFromXmlVer10(
            XmlElement binderNode,
            ModelLoadingFailed loadingFailedCallback,
            BinderProgressReport progressCallback)
        {
            if (null != binderNode)
            {
                String xpath = String.Format(
                    "{0}/{1}",
                    "WorksetGroup",
                    "Workset");

                XmlNodeList modelElements = binderNode.SelectNodes(xpath);

                string basePath = System.IO.Path.GetDirectoryName(this.Filename);

                // Load all object models.
                IModelFactory factory = QuadriModel.ConfigurationParams.DataManager.FindFactoryForModelType(typeof(QuadriModel));
                if (null == factory)
                {
                    throw new InvalidOperationException("Object model factory for QuadriModel not found.");
                }

                foreach (XmlNode node in modelElements)
                {
                    XmlElement modelElement = node as XmlElement;
                    if (null != modelElement)
                    {
                        String modelName = modelElement.GetAttribute("name");
                        if (null != progressCallback)
                        {
                            progressCallback(BinderProgressArgs.Create(modelName, null, BinderProgressEventType.LoadingModel));
                        }

                        IProgressItem xmlModelItem = null;

                        // Load the QuadriModel.
                        xmlModelItem = ProgressManager.Instance().CreateProgressItem();
                        // Each element gets its own progress item, which is stepped once and
                        // marked done after the attempt whether or not loading succeeded.
                        xmlModelItem.Maximum = modelElements.Count + 1;
                        xmlModelItem.StepSize = 1;

                        xmlModelItem.PerformStep("Opening Quadri Model '" + modelName + "'...");
                        try
                        {
                            IModel model = factory.CreateModel(modelElement, basePath);

                            if (null != model)
                            {
                                Models.Add(model);
                            }

                            else if (null != loadingFailedCallback)
                            {
                                // A null result carries no exception of its own, so one is created
                                // for the callback.
                                loadingFailedCallback(modelName, modelElement.GetAttribute("filename"), new InvalidOperationException("Failed creating model"));
                            }
                        }
                        catch (Exception ex)
                        {
                            if (null != loadingFailedCallback)
                            {
                                loadingFailedCallback(modelName, modelElement.GetAttribute("filename"), ex);
                            }
                        }

                        xmlModelItem.Done = true;
                    }
                }

                // Set the active workset
                //----------------------------------------------------------------------

                XmlNode activeWorksetNode = binderNode.SelectSingleNode("ActiveWorkset");
                if (null != activeWorksetNode && activeWorksetNode.InnerText.Length > 0)
                {
                    // new Guid throws on text that is not a Guid, and the exception propagates out
                    // of Load; unlike the version 2 reader, this reader does not fall back to no
                    // active model.
                    Guid activeModelId = new Guid(activeWorksetNode.InnerText);
                    base.ActiveModel = FindModel(activeModelId);
                }
                else
                {
                    // This uses the public setter, which sets Modified; Load's finally block
                    // clears it again because this reader never sets m_KeepModifiedAfterLoad.
                    ActiveModel = null;
                }

            }
            else
            {
                throw new ArgumentNullException("binderNode");
            }
        }

        /// <summary>
        /// Returns either a loaded model or an UnloadedModelProxy carrying a message that says why
        /// it is not loaded; the loop repeats only after the model file has been upgraded
        /// successfully.
        /// </summary>
        private IModel CreateModelFromXml(
            XmlElement modelElement,
            string basePath,
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback,
            BinderProgressReport progressCallback)
        {

            IModel model = null;

            bool shouldRetry = false;

            //Try to create the model, if anything unexpected occurs,
            //report it to the user and try again
            //a retry occurs when:
            //  * a modelupgrade has occured
            do
            {
                // Reset on each pass so that only the upgrade branch can request another attempt.
                shouldRetry = false;

                try
                {
                    //Extract data
                    string modelName = modelElement.GetAttribute("name");
                    String fileName = modelElement.GetAttribute("filename");

                    if (null != progressCallback)
                    {
                        progressCallback(BinderProgressArgs.Create(modelName, fileName, BinderProgressEventType.LoadingModel));
                    }

                    //Try to create the model
                    model = QuadriModel.ConfigurationParams.DataManager.CreateModel(modelElement, basePath);

                    //check if a model was actually created (and not just null returned)
                    if (null != model)
                    {
                        // An exception from the default queries also lands in the catch below, so
                        // the created model is replaced by a proxy.
                        RunDefaultQueries(model);
                    }
                    else
                    {
                        if (null != loadingFailedCallback)
                        {
                            // The callback receives a null exception here, so handlers must allow
                            // for it.
                            loadingFailedCallback(modelName, fileName, null);
                        }
                        model = new UnloadedModelProxy(modelElement, ErrorMessages.ModelLoadFailed, basePath);
                    }

                    break;
                }
                catch (Exception ex)
                {
                    string modelName = modelElement.GetAttribute("name");
                    String fileName = modelElement.GetAttribute("filename");

                    QuadriModelException qmException = ex as QuadriModelException;
                    // Only a QuadriModelException with id 12019 goes down the upgrade branch;
                    // every other exception produces a load-failed proxy.
                    if (null != qmException && 12019 == qmException.ExceptionId)
                    {
                        //An upgrade exception has occured

                        //Lets check with the user if it is okay to upgrade
                        if (null != modelUpgradeCallback && modelUpgradeCallback(modelName, fileName, ex))
                        {
                            //The user accepted that the model be upgraded, so let's do that
                            try
                            {
                                // The path is basePath joined with the element's filename
                                // attribute; m_LoadProgressItem is non-null only during the Load
                                // overload that takes a progress item.
                                QuadriModel.Upgrade(System.IO.Path.Combine(basePath, fileName), m_LoadProgressItem);

                                //The upgrade succeded, next time we loop around the while-loop
                                //the upgrade should be done, and the model loaded
                                ((log4net.ILog)QuadriModel.ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(Binder))).Info(string.Format(ErrorMessages.EXCEPTION_UPGRADEDMODEL_INFO, modelName));

                                shouldRetry = true;
                                // In a do-while loop, continue jumps to the condition, so with
                                // shouldRetry true the element is loaded again from the upgraded
                                // file.
                                continue;
                            }
                            catch (Exception upgradeFailedException)
                            {
                                if (null != loadingFailedCallback)
                                {
                                    loadingFailedCallback(modelName, fileName, upgradeFailedException);
                                }
                                model = new UnloadedModelProxy(modelElement, ErrorMessages.ModelUpgradeFailed, basePath);

                                shouldRetry = false;
                                // With shouldRetry false, continue ends the loop and the
                                // upgrade-failed proxy is returned.
                                continue;
                            }
                        }

                        //user rejected the upgrade or there was no upgrade handler
                        //so add a proxy node instead of the upgrade one
                        model = new UnloadedModelProxy(modelElement, ErrorMessages.ModelUpgrade, basePath);
                    }
                    else
                    {
                        //we do not know what the error is, call lodingfailedcallback,
                        //and make a normal proxy requesting a manual upgrade, or whatever
                        //happens to tell the user to try reloading the model
                        if (null != loadingFailedCallback)
                        {
                            loadingFailedCallback(modelName, fileName, ex);
                        }
                        model = new UnloadedModelProxy(modelElement, ErrorMessages.ModelLoadFailed, basePath);
                    }
                }
            } while (shouldRetry);
            return model;
        }
    }
}
