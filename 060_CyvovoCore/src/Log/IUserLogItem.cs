/*
 * Marker shapes for log entries, and the read-only data of one user log entry: its code, texts,
 * optional point, marker, labels and optional action.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Log
{
    public enum MarkerType
    {
        None,
        Circle,
        Triangle,
        Square,
        Pentagon,
        Hexagon,
        Diamond,
        Image
    }

    public interface IUserLogItem
    {
        int ErrorCode { get; }
        
        string MessageText { get; }

        string DetailedText { get; }

        /// <summary>
        /// Nullable, because an entry may carry no location.
        /// </summary>
        Point3D? Point { get; }

        MarkerType MarkerType { get; }
        
        Object Item { get;}

        List<object> Labels { get; }

        Action<object> ActionObject { get; }

        string ActionName { get; }
    }
}
