/*
 * Keeps one ObjectCatalog per model id through the shared Ins instance. GetObjectCatalog creates a
 * catalog on first request and refills its attribute index from every attribute type group of the
 * project whenever the stored feature catalogue version differs. When a model is removed from the
 * application's DataManager, its entry is dropped.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.ObjectCatalog
{
    public class ObjectCatalogManager
    {
        /// <summary>
        /// Private, so Ins is the only instance; the subscription to model removal is made when Ins
        /// is created by the static initializer.
        /// </summary>
        private ObjectCatalogManager()
        {
            Cyvovo.Core.Application.ApplicationBase.DataManager.ModelRemoved += new EventHandler<Cyvovo.Core.Model.ModelEventArgs>(DataManager_ModelRemoved);
        }

        private Dictionary<Guid, ObjectCatalog> m_objectCatalogByModel = new Dictionary<Guid, ObjectCatalog>();
        private void DataManager_ModelRemoved(object sender, Cyvovo.Core.Model.ModelEventArgs e)
        {
            m_objectCatalogByModel.Remove(e.Model.ModelId);
        }

        public ObjectCatalog GetObjectCatalog(Cyvovo.Novapoint.Core.QuadriModel model)
        {
            ObjectCatalog cat = null;
            bool bNeedToUpdate = false;
            if (!m_objectCatalogByModel.TryGetValue(model.ModelId, out cat))
            {
                bNeedToUpdate = true;
                cat = new ObjectCatalog();
                cat.FcVersion = model.Project.FeatureCatalogue.Version;
                m_objectCatalogByModel.Add(model.ModelId, cat);
            }
            else
            {
                // The version is compared on each call, so a changed feature catalogue triggers a
                // refill without the catalog being recreated.
                bNeedToUpdate = cat.FcVersion != model.Project.FeatureCatalogue.Version;
            }
            // The catalog is cleared and refilled in place, so references that callers already
            // hold see the new contents.
            if (bNeedToUpdate)
            {
                cat.GlobalAttrIndexer.Clear();
                var atGroups = model.Project.AttributeTypeGroups;
                foreach (var atg in atGroups)
                {
                    var atSet = atg.AttributeTypes;
                    for(int i=0; i<atSet.Count; i++)
                    {
                        Cyvovo.Novapoint.Core.QuadriAttributeType at;
                        atg.TryGetAttributeType(atSet[i], out at);
                        cat.GlobalAttrIndexer.Add(at.Id, at);
                    }
                }
            }
            return cat;
        }

        public Cyvovo.Novapoint.Core.QuadriAttributeType GetGlobalAttrType(Cyvovo.Novapoint.Core.QuadriModel model, int atId)
        {
            return GetObjectCatalog(model).GetGlobalAttrType(atId);
        }

        public static ObjectCatalogManager Ins = new ObjectCatalogManager();
    }
}
