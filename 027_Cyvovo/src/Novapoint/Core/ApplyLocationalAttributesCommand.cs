/*
 * Records a request to place locational attributes on either a reference link part or a feature,
 * using one of three extent shapes, and reverses it through the model's own undo. Each constructor
 * sets the extent type, the start and end values, the target and the list of connecting ids. It
 * then takes the model from the target and throws ArgumentException when there is none. Undo acts
 * only after m_IsExecuted has been set true.
 */
using System;
using System.Collections.Generic;
using nvdb;
using Cyvovo.Core.Interaction;
using ValueType = System.ValueType;

namespace Cyvovo.Novapoint.Core
{
    // There is some code repetition within the constructors however the clarity is now maintained
    public partial class ApplyLocationalAttributesCommand : ICommand
    {
        /// <summary>
        /// 1 is a single location where start equals end. 2 is a start–end range on one connecting
        /// link. 3 is a range routed from an entry link through a net node to an exit link.
        /// </summary>
        private int m_eExtentType;
        /// <summary>
        /// Undo checks this flag, so the model's undo runs at most once per execution.
        /// </summary>
        private bool m_IsExecuted = false;
        /// <summary>
        /// After construction exactly one of m_feature and m_refLinkPart is non-null, depending on
        /// which constructor ran.
        /// </summary>
        private QuadriFeatureItem m_feature = null;
        /// <summary>
        /// Taken from the target; it is non-null whenever a constructor returns.
        /// </summary>
        private QuadriModel m_model;

        ValueType m_startPoint;
        ValueType m_endPoint;
        /// <summary>
        /// Holds one id for extent types 1 and 2. For type 3 it holds three entries: index 0 the
        /// entry link, 1 the via node, 2 the exit link.
        /// </summary>
        readonly List<int> m_connectingRefLinkIDs;

        public ApplyLocationalAttributesCommand(QuadriRefLinkPart refLinkPart,
                                                int connectingRefLinkID,
                                                ValueType location)
        {
            // A point extent stores the same location as both start and end.
            m_startPoint = location;
            m_endPoint = location;
            m_connectingRefLinkIDs = new List<int>();
            m_eExtentType = 1;

            m_feature = null;

            m_refLinkPart = refLinkPart;

            m_model = null;
            // A null refLinkPart leaves m_model null, and the next check turns that into an
            // ArgumentException.
            if (m_refLinkPart != null)
            {
                 m_model = m_refLinkPart.RefLink.Model;
            }
            if( m_model == null )
            {
                throw new ArgumentException("No Model provided in the refLinkPart", "m_refLinkPart");
            }

            m_connectingRefLinkIDs.Add(connectingRefLinkID);
        }

        public ApplyLocationalAttributesCommand(QuadriRefLinkPart refLinkPart,
                                                int connectingRefLinkID,
                                                ValueType start, 
                                                ValueType end)
        {
            m_startPoint = start;
            m_endPoint = end;
            m_connectingRefLinkIDs = new List<int>();
            // A range extent on a single connecting link.
            m_eExtentType = 2;
            m_feature = null;

            m_refLinkPart = refLinkPart;

            m_model = null;
            if (m_refLinkPart != null)
            {
                 m_model = m_refLinkPart.RefLink.Model;
            }
            if( m_model == null )
            {
                throw new ArgumentException("No Model provided in the refLinkPart", "m_refLinkPart");
            }

            m_connectingRefLinkIDs.Add(connectingRefLinkID);
        }

        public ApplyLocationalAttributesCommand(QuadriRefLinkPart refLinkPart,
                                                 int entryRefLinkID,
                                                 int viaNetNodeID,
                                                 int exitRefLinkID,
                                                 ValueType start,
                                                 ValueType end)
        {
            m_startPoint = start;
            m_endPoint = end;

            m_connectingRefLinkIDs = new List<int>();
            m_eExtentType = 3;
            m_feature = null;

            m_refLinkPart = refLinkPart;

            m_model = null;
            if (m_refLinkPart != null)
            {
                 m_model = m_refLinkPart.RefLink.Model;
            }
            if( m_model == null )
            {
                throw new ArgumentException("No Model provided in the refLinkPart", "m_refLinkPart");
            }

            // The node id shares the list with the two link ids, so index 1 holds a net node id,
            // not a link id.
            m_connectingRefLinkIDs.Add(entryRefLinkID);
            m_connectingRefLinkIDs.Add(viaNetNodeID);
            m_connectingRefLinkIDs.Add(exitRefLinkID);
        }

        /// <summary>
        /// Feature variant of the point extent; the model comes from the feature and m_refLinkPart
        /// stays null.
        /// </summary>
        public ApplyLocationalAttributesCommand(QuadriFeatureItem feature,
                                                int connectingRefLinkID,
                                                ValueType location)
        {
            m_startPoint = location;
            m_endPoint = location; 
            m_connectingRefLinkIDs = new List<int>();
            m_eExtentType = 1;
            m_feature = feature;

            m_refLinkPart = null;

            m_model = null;
            // A null feature is reported as a missing model through ArgumentException.
            if (m_feature != null)
            {
                 m_model = m_feature.Model;
            }
            if( m_model == null )
            {
                throw new ArgumentException("No Model provided in the feature", "m_feature");
            }
            m_connectingRefLinkIDs.Add(connectingRefLinkID);
        }

        public ApplyLocationalAttributesCommand(QuadriFeatureItem feature,
                                                int connectingRefLinkID,
                                                ValueType start,
                                                ValueType end)
        {
            m_startPoint = start;
            m_endPoint = end;
            m_connectingRefLinkIDs = new List<int>();
            m_eExtentType = 2;
            m_feature = feature;

            m_refLinkPart = null;

            m_model = null;
            if (m_feature != null)
            {
                 m_model = m_feature.Model;
            }
            if( m_model == null )
            {
                throw new ArgumentException("No Model provided in the feature", "m_feature");
            }
            m_connectingRefLinkIDs.Add(connectingRefLinkID);
        }

        public ApplyLocationalAttributesCommand(QuadriFeatureItem feature,
                                                int entryRefLinkID,
                                                int viaNetNodeID,
                                                int exitRefLinkID,
                                                ValueType start,
                                                ValueType end)
        {
            m_startPoint = start;
            m_endPoint = end;
            m_connectingRefLinkIDs = new List<int>();
            m_eExtentType = 3;
            m_feature = feature;

            m_refLinkPart = null;

            m_model = null;
            if (m_feature != null)
            {
                 m_model = m_feature.Model;
            }
            if( m_model == null )
            {
                throw new ArgumentException("No Model provided in the feature", "m_feature");
            }
            m_connectingRefLinkIDs.Add(entryRefLinkID);
            m_connectingRefLinkIDs.Add(viaNetNodeID);
            m_connectingRefLinkIDs.Add(exitRefLinkID);
        }

        /// <summary>
        /// Runs the model's undo only when the command has executed, then clears the flag, so
        /// further Undo calls do nothing. This object keeps no copy of earlier values itself.
        /// </summary>
        public virtual void Undo()
        {
            if (m_IsExecuted)
            {
                m_model.Undo();
                m_IsExecuted = false;
            }
        }
    }
}
