using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0" )]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if ( resourceMan == null )
                {
                    resourceMan = new ResourceManager( "Cyvovo.Novapoint.Core.PresentAs.Resources", typeof( Resources ).Assembly );
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ExtentOfEDSTaskIsTooBig
        {
            get { return ResourceManager.GetString( "ExtentOfEDSTaskIsTooBig", resourceCulture ); }
        }

        internal static string FailedWritingFile
        {
            get { return ResourceManager.GetString( "FailedWritingFile", resourceCulture ); }
        }

        internal static string Preparing
        {
            get { return ResourceManager.GetString( "Preparing", resourceCulture ); }
        }

        internal static string PreparingGeneratingOccluder
        {
            get { return ResourceManager.GetString( "PreparingGeneratingOccluder", resourceCulture ); }
        }

        internal static string PreparingGeneratingThumbnail
        {
            get { return ResourceManager.GetString( "PreparingGeneratingThumbnail", resourceCulture ); }
        }

        internal static string PreparingProcessingDrawingRule
        {
            get { return ResourceManager.GetString( "PreparingProcessingDrawingRule", resourceCulture ); }
        }

        internal static string Rendering
        {
            get { return ResourceManager.GetString( "Rendering", resourceCulture ); }
        }
    }
}
