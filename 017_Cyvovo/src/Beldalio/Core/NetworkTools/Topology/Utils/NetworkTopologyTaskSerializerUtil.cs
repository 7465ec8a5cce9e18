/*
 * Copies topology and geometry settings, one property at a time, between the option objects the
 * tool edits and the property objects of the task serializer. The Save methods write from the
 * options into the serializer properties, and the Restore methods copy the same properties back
 * the other way. Each Save has a matching Restore over the same set: 12 topology properties and 31
 * geometry properties. Neither side is checked for null, so a null argument fails with a
 * NullReferenceException on the first assignment.
 */
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Options;

namespace Cyvovo.Novapoint.Core.NetworkTools.Topology.Utils
{
    /// <summary>
    /// Common functions for topology task serializer
    /// </summary>
    public static class NetworkTopologyTaskSerializerUtil
    {
        /// <summary>
        /// Save the tool option in task serializer
        /// </summary>
        /// <param name="options">The topology options</param>
        /// <param name="taskSettings">The task serializer</param>
        public static void SaveTopologyOptionToTaskSerializer(TopologyOptions options, NetworkTopologyProperties taskSettings)
        {
            // Every property is copied unconditionally, overwriting whatever the serializer held.
            // This includes settings that GetOptions does not pass to the build, such as
            // SnapDistance and MarkCloserNode.
            taskSettings.ConnectNodes = options.ConnectNodes;
            taskSettings.ConnectNetworkLevel = options.ConnectNetworkLevel;
            taskSettings.SewNewLinks = options.SewNewLinks;
            taskSettings.MarkCloserNode = options.MarkCloserNode;          
            taskSettings.CloserNodeDistance = options.CloserNodeDistance;           
            taskSettings.Mark = options.Mark;          
            taskSettings.AdjustSnap = options.AdjustSnap;          
            taskSettings.SnapDistance = options.SnapDistance;        
            taskSettings.SnapToVertexOnly = options.SnapToVertexOnly;        
            taskSettings.RingCurvesAllowed = options.RingCurvesAllowed;
            taskSettings.CheckNodePlacement = options.CheckNodePlacement;
            taskSettings.NodePlacementTolerance = options.NodePlacementTolerance;
        }

        /// <summary>
        /// Save the geometry option in task serializer
        /// </summary>
        /// <param name="options">The geometry options</param>
        /// <param name="taskSettings">The task serializer</param>
        public static void SaveGeometryOptionToTaskSerializer(GeometryOptions options, NetworkGeometryProperties taskSettings)
        {
          
            // Most geometry settings are pairs of a Has flag and a value. Both halves are copied,
            // so a check that is switched off still keeps its limit value in the task.
            taskSettings.HasMaxVerticalDeltaBetwObjects = options.HasMaxVerticalDeltaBetwObjects;
            taskSettings.MaxVerticalDeltaBetwObjects = options.MaxVerticalDeltaBetwObjects;
           

            taskSettings.HasSlopeLimit = options.HasSlopeLimit;
            taskSettings.SlopeLimit = options.SlopeLimit;
          

            taskSettings.HasSlopeVariation = options.HasSlopeVariation;
            taskSettings.SlopeVariationLimit = options.SlopeVariationLimit;
         

            taskSettings.HasMinAngleInXYplan = options.HasMinAngleInXYplan;
            taskSettings.MinAngleInXYplan = options.MinAngleInXYplan;
         
                                         
            // For both variation pairs, the options side uses names ending in Plane and the
            // serializer side uses names ending in Plan. Renaming either side means keeping these
            // pairs matched in both Save and Restore.
            taskSettings.HasMaxAngleVariationInXYPlan = options.HasMaxAngleVariationInXYPlane;
            taskSettings.MaxAngleVariationInXYPlan = options.MaxAngleVariationInXYPlane;
                                   
              
            taskSettings.HasMinAngleInZplan = options.HasMinAngleInZplan;
            taskSettings.MinAngleInZplan = options.MinAngleInZplan;


            taskSettings.HasMaxAngleVariationInZPlan = options.HasMaxAngleVariationInZPlane;
            taskSettings.MaxAngleVariationInZPlan = options.MaxAngleVariationInZPlane;

            taskSettings.HasMinAngleBetwGeometry = options.HasMinAngleBetwGeometry;
            taskSettings.MinAngleBetwGeometry = options.MinAngleBetwGeometry;


            taskSettings.AllCoordMustHaveZvalue = options.AllCoordMustHaveZvalue;

            taskSettings.CheckEndNodes = options.CheckEndNodes;

            taskSettings.HasMinGeometricLength = options.HasMinGeometricLength;
            taskSettings.MinGeometricLength = options.MinGeometricLength;


            taskSettings.HasMinDistanceSubseqCoord = options.HasMinDistanceSubseqCoord;
            taskSettings.MinDistanceSubseqCoord = options.MinDistanceSubseqCoord;
          
        
        
            taskSettings.HasMinDistanceBetwObjects = options.HasMinDistanceBetwObjects;
            taskSettings.MinDistanceBetwObjects = options.MinDistanceBetwObjects;
           
        
            taskSettings.HasBufferZone = options.HasBufferZone;
            taskSettings.BufferZone = options.BufferZone;

            // HasFullGeometryCheck and MaxSnapDistance are single values with no paired flag;
            // GetOptions passes MaxSnapDistance as maxSnapDistance directly.
            taskSettings.HasFullGeometryCheck = options.HasFullGeometryCheck;
            taskSettings.MaxSnapDistance = options.MaxSnapDistance;

            // Kept in the task, although GetOptions passes false for the matching library switch.
            taskSettings.ValidateGeometryAgainstAreaOfInterest = options.ValidateGeometryAgainstAreaOfInterest;

            // The duplicate-node pair is the last one stored. The duplicated-geometry mean and
            // standard deviation thresholds that GetOptions reads are not part of the task and
            // keep whatever the options object already holds.
            taskSettings.HasDuplicateNodeThreshold = options.HasDuplicateNodeThreshold;
            taskSettings.DuplicateNodeThreshold = options.DuplicateNodeThreshold;
        }

        /// <summary>
        /// Restore the topology options from task serializer
        /// </summary>
        /// <param name="options">The topology options</param>
        /// <param name="taskSettings">The task serializer</param>
        public static void RestoreTopologyOptionToTaskSerializer(TopologyOptions options, NetworkTopologyProperties taskSettings)
        {
            // Mirrors SaveTopologyOptionToTaskSerializer in the same order. A property added to
            // one method needs the matching line in the other, or it will not survive a save and
            // reload.
            options.ConnectNodes = taskSettings.ConnectNodes;
            options.ConnectNetworkLevel = taskSettings.ConnectNetworkLevel;
            options.SewNewLinks = taskSettings.SewNewLinks;
            options.MarkCloserNode = taskSettings.MarkCloserNode;
            options.CloserNodeDistance = taskSettings.CloserNodeDistance;
            options.Mark = taskSettings.Mark;
            options.AdjustSnap = taskSettings.AdjustSnap;
            options.SnapDistance = taskSettings.SnapDistance;
            options.SnapToVertexOnly = taskSettings.SnapToVertexOnly;
            options.RingCurvesAllowed = taskSettings.RingCurvesAllowed;
            options.CheckNodePlacement = taskSettings.CheckNodePlacement;
            options.NodePlacementTolerance = taskSettings.NodePlacementTolerance;
        }

        /// <summary>
        /// Restore the geometry options from task serializer
        /// </summary>
        /// <param name="options">The geometry options</param>
        /// <param name="taskSettings">The task serializer</param>
        public static void RestoreGeometryOptionToTaskSerializer(GeometryOptions options, NetworkGeometryProperties taskSettings)
        {
            // Restores exactly the 31 properties that SaveGeometryOptionToTaskSerializer writes,
            // taking values as stored without range checks. Any other value on the options object
            // is left untouched.
            options.HasMaxVerticalDeltaBetwObjects = taskSettings.HasMaxVerticalDeltaBetwObjects;
            options.MaxVerticalDeltaBetwObjects = taskSettings.MaxVerticalDeltaBetwObjects;
            options.HasSlopeLimit = taskSettings.HasSlopeLimit;
            options.SlopeLimit = taskSettings.SlopeLimit;
            options.HasSlopeVariation = taskSettings.HasSlopeVariation;
            options.SlopeVariationLimit = taskSettings.SlopeVariationLimit;
            options.HasMinAngleInXYplan = taskSettings.HasMinAngleInXYplan;
            options.MinAngleInXYplan = taskSettings.MinAngleInXYplan;
            options.HasMaxAngleVariationInXYPlane = taskSettings.HasMaxAngleVariationInXYPlan;
            options.MaxAngleVariationInXYPlane = taskSettings.MaxAngleVariationInXYPlan;
            options.HasMinAngleInZplan = taskSettings.HasMinAngleInZplan;
            options.MinAngleInZplan = taskSettings.MinAngleInZplan;
            options.HasMaxAngleVariationInZPlane = taskSettings.HasMaxAngleVariationInZPlan;
            options.MaxAngleVariationInZPlane = taskSettings.MaxAngleVariationInZPlan;
            options.HasMinAngleBetwGeometry = taskSettings.HasMinAngleBetwGeometry;
            options.MinAngleBetwGeometry = taskSettings.MinAngleBetwGeometry;
            options.AllCoordMustHaveZvalue = taskSettings.AllCoordMustHaveZvalue;
            options.CheckEndNodes = taskSettings.CheckEndNodes;
            options.HasMinGeometricLength = taskSettings.HasMinGeometricLength;
            options.MinGeometricLength = taskSettings.MinGeometricLength;
            options.HasMinDistanceSubseqCoord = taskSettings.HasMinDistanceSubseqCoord;
            options.MinDistanceSubseqCoord = taskSettings.MinDistanceSubseqCoord;
            options.HasMinDistanceBetwObjects = taskSettings.HasMinDistanceBetwObjects;
            options.MinDistanceBetwObjects = taskSettings.MinDistanceBetwObjects;
            options.HasBufferZone = taskSettings.HasBufferZone;
            options.BufferZone = taskSettings.BufferZone;
            options.HasFullGeometryCheck = taskSettings.HasFullGeometryCheck;
            options.MaxSnapDistance = taskSettings.MaxSnapDistance;
            options.ValidateGeometryAgainstAreaOfInterest = taskSettings.ValidateGeometryAgainstAreaOfInterest;
            options.HasDuplicateNodeThreshold = taskSettings.HasDuplicateNodeThreshold;
            options.DuplicateNodeThreshold = taskSettings.DuplicateNodeThreshold;
        }

    }
}
