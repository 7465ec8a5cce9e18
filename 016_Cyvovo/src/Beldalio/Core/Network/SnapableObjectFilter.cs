/*
 * Keeps a set of feature type ids and narrows a list of ObjectInfo to entries whose referenced
 * item is a QuadriFeatureItem of one of those types. Ids are added one at a time or as a group
 * into a dictionary created on first add; an absent or empty set means no filtering, and the
 * static filter also passes the list through when the filter itself is null.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// SnapableObjectFilter: filter snapped objects by user specified feature type. 
    /// </summary>
    public class SnapableObjectFilter : IDisposable
    {
        /// <summary>
        /// Null until the first add; each key and value is the same type id, so the dictionary acts
        /// as a set.
        /// </summary>
        Dictionary<int, int> m_snapObjTypes = null;
        public SnapableObjectFilter()
        {

        }
        /// <summary>
        /// add a feature type to the filter.
        /// </summary>
        /// <param name="featureType"></param>
        public void addSnapFeatureType(int featureType)
        {
            if (null == m_snapObjTypes)
            {
                m_snapObjTypes = new Dictionary<int, int>();
            }
            // Dictionary.Add throws ArgumentException on a duplicate, so adding an id already
            // present fails.
            m_snapObjTypes.Add(featureType, featureType);
        }

        /// <summary>
        /// add a group of features to the filter.
        /// </summary>
        /// <param name="featureType"></param>
        public void addSnapFeatureTypes(int[] featureType)
        {
            if (null == m_snapObjTypes)
            {
                m_snapObjTypes = new Dictionary<int, int>();
            }

            for (int i = 0; i < featureType.Length; i++)
            {
                int iType = featureType[i];
                // A repeated id, whether already stored or repeated within the array, throws here,
                // after the earlier ids of the array have been added.
                m_snapObjTypes.Add(iType, iType);
            }
        }

        public bool containFeatureType(int fType)
        {
            return null != m_snapObjTypes && m_snapObjTypes.ContainsKey(fType);

        }
        /// <summary>
        /// clear all the filtered object type.
        /// </summary>
        public void clearSnapFeatureType()
        {
            if (null != m_snapObjTypes)
            {
                m_snapObjTypes.Clear();
            }
        }

        public static List<ObjectInfo> filter(SnapableObjectFilter f, List<ObjectInfo> snapableObjects)
        {
            if (null == f)
            {
                return snapableObjects;
            }
            return f.filter(snapableObjects);
        }

        public List<ObjectInfo> filter(List<ObjectInfo> snapableObjects)
        {
            // With no types set, the same list object is returned, not a copy.
            if (null != m_snapObjTypes && m_snapObjTypes.Count > 0)
            {
                List<ObjectInfo> filteredObjs = new List<ObjectInfo>();

                foreach (ObjectInfo i in snapableObjects)
                {
                    // Once any type is set, entries whose item is not a QuadriFeatureItem are
                    // dropped. With types {5}, an item of type 5 is kept and one of type 7 is
                    // dropped.
                    QuadriFeatureItem fitem = i.refObjectItem as QuadriFeatureItem;

                    if (null != fitem)
                    {
                        if (m_snapObjTypes.ContainsKey(fitem.FeatureTypeId))
                        {
                            filteredObjs.Add(i);
                            continue;
                        }
                    }
                }
                return filteredObjs;
            }
            else
            {
                return snapableObjects;
            }

        }


        #region IDisposable success
        /// <summary>
        /// Nothing is held that needs releasing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
