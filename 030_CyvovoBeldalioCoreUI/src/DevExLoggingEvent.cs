using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using log4net;
using log4net.Core;
using log4net.Repository;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.SandGrid;
using UIResources = Cyvovo.Beldalio.Core.UI.Properties.Resources;
using MarkerTypeResources = Cyvovo.Beldalio.Core.UI.Properties.MarkerType;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Extension to the log4net.Core.LoggingEvent class for use in the DevEx GridControl
    /// </summary>
    public class DevExLoggingEvent : LoggingEvent
    {
        //Constructor area
        public DevExLoggingEvent(LoggingEventData data) : base(data)
        {
            // Show starts false in every constructor.
            Show = false;
        }

        public DevExLoggingEvent(LoggingEventData data, IUserLogItem userLogItem) : base(data)
        {
            UserLogItem = userLogItem;
            if (UserLogItem != null)
            {
                // Point3D and MarkerType are set only when a user log item is given. Otherwise
                // both stay null and the marker cell stays empty.
                Point3D = UserLogItem.Point;
                MarkerType = userLogItem.MarkerType;
            }
            Show = false;
        }

        public DevExLoggingEvent(Type callerStackBoundaryDeclaringType, ILoggerRepository repository, LoggingEventData data) : base(callerStackBoundaryDeclaringType, repository, data)
        {
            Show = false;
        }

        public DevExLoggingEvent(Type callerStackBoundaryDeclaringType, ILoggerRepository repository, LoggingEventData data, FixFlags fixedData) : base(callerStackBoundaryDeclaringType, repository, data, fixedData)
        {
            Show = false;
        }

        public DevExLoggingEvent(Type callerStackBoundaryDeclaringType, ILoggerRepository repository, string loggerName, Level level, object message, Exception exception) : base(callerStackBoundaryDeclaringType, repository, loggerName, level, message, exception)
        {
            Show = false;
        }

        protected DevExLoggingEvent(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Show = false;
        }


        /// <summary>
        /// Gets the message object for the DevExLoggingEvent
        /// </summary>
        public object Message { get; set; }

        /// <summary>
        /// Gets the Point3D object for the DevExLoggingEvent
        /// </summary>
        public Point3D? Point3D { get; }

        /// <summary>
        /// Gets the MarkerType structure for the DevExLoggingEvent
        /// </summary>
        public MarkerType? MarkerType { get; }
        public bool Show { get; set; }

        public IUserLogItem UserLogItem { get; set; }

        //Convenience properties
        //Can we zoom?
        internal bool CanZoom
        {
            get
            {
                //If the class has a Point3D and it's not 0,0,0, you can zoom
                if (Point3D != null && !Point3D.Equals(new Point3D(0.0, 0.0, 0.0)))
                    return true;

                //Otherwise, the item must be a live model object
                IObjectItem item = UserLogItem?.Item as IObjectItem;
                // The cast requires every IObjectItem here to also implement IModelBasedObject.
                return item != null && ((IModelBasedObject)item).IsAlive;
            }
        }

        internal bool CanDoCustomAction
        {
            get
            {
                // Requires UserLogItem to be set.
                return UserLogItem.ActionObject != null;
            }
        }

        internal bool CanSelectItem
        {
            get
            {
                IObjectBase item = UserLogItem?.Item as IObjectBase;
                if (item == null)
                    return false;

                IModelBasedObject iModelBasedObject = item as IModelBasedObject;
                // Items that are not model based are always selectable. Model based items are
                // selectable only while alive.
                return iModelBasedObject == null || iModelBasedObject.IsAlive;
            }
        }

        #region Static stuff

        /// <summary>
        /// A static dictionary used to return images for a given type
        /// </summary>
        public static Dictionary<string, Image> TypeImageDictionary { get; set; } = new Dictionary<string, Image>();

        /// <summary>
        /// Given a logging event, return a custom button image set based on the MarkerType enum
        /// Each marker type has a different set of images to show the different events.
        /// For other marker types the image is looked up by the type of the logged item;
        /// if none is found a blank button image set is returned.
        /// </summary>
        /// <param name="loggingEvent">log4net.Core.LoggingEvent to be parsed</param>
        /// <returns>A custom button image set</returns>
        internal static ButtonImageSet GetImageSetFromMarkerType(LoggingEvent loggingEvent)
        {
            if (loggingEvent?.Properties != null)
            {
                if (loggingEvent.Properties.Contains("UserLogItem"))
                {
                    IUserLogItem userLogItem = (IUserLogItem)loggingEvent.Properties["UserLogItem"];

                    // Each known marker uses the same image for all three button states.
                    var imageSet = (userLogItem.MarkerType) switch
                    {
                        Cyvovo.Core.Log.MarkerType.Circle => new ButtonImageSet(UIResources.circle, UIResources.circle, UIResources.circle),
                        Cyvovo.Core.Log.MarkerType.Triangle => new ButtonImageSet(UIResources.triangle, UIResources.triangle, UIResources.triangle),
                        Cyvovo.Core.Log.MarkerType.Pentagon => new ButtonImageSet(UIResources.pentagon, UIResources.pentagon, UIResources.pentagon),
                        Cyvovo.Core.Log.MarkerType.Square => new ButtonImageSet(UIResources.square, UIResources.square, UIResources.square),
                        Cyvovo.Core.Log.MarkerType.Diamond => new ButtonImageSet(UIResources.diamond, UIResources.diamond, UIResources.diamond),
                        Cyvovo.Core.Log.MarkerType.Hexagon => new ButtonImageSet(UIResources.hexagon, UIResources.hexagon, UIResources.hexagon),
                        _ => userLogItem.Item is IObjectItem iObject ? CreateButtonImageSet(PopulateTypeImageDictionary(iObject)) : new ButtonImageSet(null, null, null),
                    };

                    // The tooltip is looked up by the enum member name, so the resource keys must
                    // match the MarkerType names.
                    imageSet.TooltipText = ResourceAssemblyMap.GetLocalizedString(userLogItem.MarkerType.ToString(), MarkerTypeResources.ResourceManager);

                    return imageSet;
                }
            }
            
            return new ButtonImageSet(null, null, null);
        }

        private static ButtonImageSet CreateButtonImageSet(Image image)
        {
            return new ButtonImageSet(image, image, image);
        }

        #region TypeImageDictionary PopulateTypeImageDictionary

        private static Image PopulateTypeImageDictionary(IObjectItem item)
        {
            // The key is the namespace-qualified type name returned by Type.ToString.
            string type = item.GetType().ToString();
            if (TypeImageDictionary.ContainsKey(type))
            {
                return TypeImageDictionary[type];
            }

            // Nothing is added on a miss, so every lookup of the same missing type logs this
            // warning again.
            m_Log.Warn("Missing key, " + type + ", in TypeImageDictionary list!");

            return null;
        }

        #endregion TypeImageDictionary PopulateTypeImageDictionary
        #endregion Static stuff

        #region Template code

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
