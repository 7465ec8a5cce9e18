namespace Cyvovo.Beldalio.Extensions.Topics.Properties {
    using System;
    
    
    /// <summary>
    ///   En strongly-typed resursklass, för att leta upp lokaliserade strängar osv.
    /// </summary>
    // StronglyTypedResourceBuilder har automatiskt genererats av verktyget ResGen eller av Visual Studio.
    // För att lägga till eller ta bort en medlem ska du redigera .ResX-filen och sedan köra ResGen
    // med indatafilen /str eller skapa om Visual Studio-projektet.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TopicResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TopicResources() {
        }
        
        /// <summary>
        ///   Returnerar den cachelagrade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Beldalio.Extensions.Topics.Properties.TopicResources", typeof(TopicResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella trådens CurrentUICulture-egenskap för alla
        ///   resursuppslagningar som använder den här starkt typade resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar {0} has effective access to the current checked out topic.
        ///You and other users can edit the topic..
        /// </summary>
        internal static string AccessInfoText {
            get {
                return ResourceManager.GetString("AccessInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Access information.
        /// </summary>
        internal static string ActiveModelInfo {
            get {
                return ResourceManager.GetString("ActiveModelInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar You have effective access to the current checked out topic.
        ///You and other users can edit the topic..
        /// </summary>
        internal static string ActiveModelInfoText {
            get {
                return ResourceManager.GetString("ActiveModelInfoText", resourceCulture);
            }
        }
        
        internal static string bootstrap_min {
            get {
                return ResourceManager.GetString("bootstrap_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Could not find 3D presentation for topic..
        /// </summary>
        internal static string Error_OpeningTopicPresentation_No3DPresentation {
            get {
                return ResourceManager.GetString("Error_OpeningTopicPresentation_No3DPresentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar A 3D presentation for the selected topic could not be found..
        /// </summary>
        internal static string Error_Presentation_Not_Found {
            get {
                return ResourceManager.GetString("Error_Presentation_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Could not load topic browser.
        /// </summary>
        internal static string Error_Presentation_Not_Found_Title {
            get {
                return ResourceManager.GetString("Error_Presentation_Not_Found_Title", resourceCulture);
            }
        }
        
        internal static string fontawesome {
            get {
                return ResourceManager.GetString("fontawesome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad resurs som liknar System.Byte[].
        /// </summary>
        internal static byte[] fontawesome_webfont {
            get {
                object obj = ResourceManager.GetObject("fontawesome_webfont", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad resurs som liknar System.Byte[].
        /// </summary>
        internal static byte[] HomeTopics_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("HomeTopics_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad resurs som liknar System.Byte[].
        /// </summary>
        internal static byte[] HomeTopics_svg {
            get {
                object obj = ResourceManager.GetObject("HomeTopics_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Move marker.
        /// </summary>
        internal static string MoveMarker {
            get {
                return ResourceManager.GetString("MoveMarker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar You are not signed in with a Beldalio account..
        /// </summary>
        internal static string NotSignedInText {
            get {
                return ResourceManager.GetString("NotSignedInText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Offline information.
        /// </summary>
        internal static string OfflineInfo {
            get {
                return ResourceManager.GetString("OfflineInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar The topic is opened in offline mode and has not been shared or is up to date in Cloud..
        /// </summary>
        internal static string OfflineInfoText {
            get {
                return ResourceManager.GetString("OfflineInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad liknande resurs som System.Byte[].
        /// </summary>
        internal static byte[] OpenSans_Regular {
            get {
                object obj = ResourceManager.GetObject("OpenSans_Regular", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Click to select one or more markers to move. Use escape to exit..
        /// </summary>
        internal static string PanelMoveMarkerMessage {
            get {
                return ResourceManager.GetString("PanelMoveMarkerMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Project information.
        /// </summary>
        internal static string ProjectInfo {
            get {
                return ResourceManager.GetString("ProjectInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar The project has no selected coordinate system.
        ///The project coordinate system will be used instead..
        /// </summary>
        internal static string ProjectInfoText {
            get {
                return ResourceManager.GetString("ProjectInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Remove marker.
        /// </summary>
        internal static string RemoveMarker {
            get {
                return ResourceManager.GetString("RemoveMarker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Share changes to Quadri.
        /// </summary>
        internal static string ShareToQuadri {
            get {
                return ResourceManager.GetString("ShareToQuadri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Sign in information.
        /// </summary>
        internal static string SignInInfo {
            get {
                return ResourceManager.GetString("SignInInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar You are not signed in with a Beldalio account..
        /// </summary>
        internal static string SignInInfoText {
            get {
                return ResourceManager.GetString("SignInInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Use this tool marker as part of topic annotation..
        /// </summary>
        internal static string ToolTipMoveMarker {
            get {
                return ResourceManager.GetString("ToolTipMoveMarker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Topics.
        /// </summary>
        internal static string TopicsButtonText {
            get {
                return ResourceManager.GetString("TopicsButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar View information about topics from all users in the project..
        /// </summary>
        internal static string TopicsButtonTooltipDescription {
            get {
                return ResourceManager.GetString("TopicsButtonTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Topics.
        /// </summary>
        internal static string TopicsText {
            get {
                return ResourceManager.GetString("TopicsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Try again.
        /// </summary>
        internal static string TryAgainButtonText {
            get {
                return ResourceManager.GetString("TryAgainButtonText", resourceCulture);
            }
        }
    }
}
