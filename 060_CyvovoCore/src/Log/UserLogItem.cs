/*
 * Serializable user-facing log entry with an error code, message texts, an optional 3D point, a
 * marker type, an attached object, labels and an optional action. GetObjectData writes the values
 * by name and stores the point as three separate doubles only when it is set. The serialization
 * constructor walks the stored entries and reads back every name it recognises. ToString puts the
 * code in front of the message unless the code is int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Log
{
    [Serializable]
    public class UserLogItem : ISerializable, IUserLogItem
    {
        public UserLogItem(int id, string message)
        {
            ErrorCode = id;
            MessageText = message;
        }

        /// <summary>
        /// Only names present in the stream are read, so a missing entry leaves its property at the
        /// default, and an unknown name is ignored.
        /// </summary>
        protected UserLogItem(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // double.MaxValue marks a coordinate as not yet read, and the point is rebuilt only
            // when all three were found. A stored coordinate equal to double.MaxValue therefore
            // also leaves Point null.
            var x = double.MaxValue;
            var y = double.MaxValue;
            var z = double.MaxValue;

            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;

                switch (current.Name)
                {
                    case nameof(ErrorCode):
                        ErrorCode = (int) info.GetValue(nameof(ErrorCode), typeof(int));
                        break;

                    case nameof(MessageText):
                        MessageText = (string) info.GetValue(nameof(MessageText), typeof(string));
                        break;

                    case nameof(DetailedText):
                        DetailedText = (string) info.GetValue(nameof(DetailedText), typeof(string));
                        break;

                    case "PointX":
                        x = (double) info.GetValue("PointX", typeof(double));
                        break;

                    case "PointY":
                        y = (double) info.GetValue("PointY", typeof(double));
                        break;

                    case "PointZ":
                        z = (double) info.GetValue("PointZ", typeof(double));
                        break;

                    case nameof(MarkerType):
                        MarkerType = (MarkerType) info.GetValue(nameof(MarkerType), typeof(MarkerType));
                        break;

                    case nameof(Item):
                        Item = info.GetValue(nameof(Item), typeof(object));
                        break;

                    case nameof(Labels):
                        Labels = (List<object>) info.GetValue(nameof(Labels), typeof(List<object>));
                        break;

                    // Stored under the key Action rather than the property name ActionObject,
                    // matching GetObjectData.
                    case "Action":
                        ActionObject = (Action<object>) info.GetValue("Action", typeof(Action<object>));
                        break;

                    case nameof(ActionName):
                        ActionName = (string) info.GetValue(nameof(ActionName), typeof(string));
                        break;
                }
            }

            if (x != double.MaxValue && y != double.MaxValue && z != double.MaxValue)
            {
                Point = new Point3D(x, y, z);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(ErrorCode), ErrorCode);
            info.AddValue(nameof(MessageText), MessageText);
            // Coordinates are written only when a point is set; the constructor relies on their
            // absence to leave Point null.
            if (Point.HasValue)
            {
                info.AddValue("PointX", Point.Value.X);
                info.AddValue("PointY", Point.Value.Y);
                info.AddValue("PointZ", Point.Value.Z);
            }

            info.AddValue(nameof(MarkerType), MarkerType);
            // Item, Labels and the action delegate are handed to the formatter as they are, so the
            // formatter in use must be able to serialize whatever they hold.
            info.AddValue(nameof(Item), Item);
            info.AddValue(nameof(Labels), Labels);
            info.AddValue("Action", ActionObject);
            info.AddValue(nameof(ActionName), ActionName);
            info.AddValue(nameof(DetailedText), DetailedText);
        }

        public override string ToString()
        {
            // int.MaxValue stands for no code: code 42 with message Failed gives 42: Failed, while
            // int.MaxValue gives just Failed.
            if (ErrorCode != int.MaxValue)
            {
                return $"{ErrorCode}: {MessageText}";
            }

            return MessageText;
        }

        public int ErrorCode { get; set; }
        public string MessageText { get; set; }
        public string DetailedText { get; set; }
        public Point3D? Point { get; set; }
        public MarkerType MarkerType { get; set; }
        public object Item { get; set; }
        public List<object> Labels { get; set; }
        public Action<object> ActionObject { get; set; }
        public string ActionName { get; set; }
    }
}
