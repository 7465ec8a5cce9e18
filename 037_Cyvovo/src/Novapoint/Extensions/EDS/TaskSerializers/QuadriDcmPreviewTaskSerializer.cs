using System;
using System.Linq;
using System.Xml.Linq;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.TaskSerializers
{
    /// <summary>
    /// This class is responsible for serializing and deserializing "QuadriDcmPreview" tasks and documents.
    /// More specifically, the class ensures that data can be serialized to compliant QXP XML, and that the
    /// QXP XML can be deserialized back into an in-memory implementation of the "QuadriDcmPreview"-type task.
    /// </summary>
    /// <remarks>
    /// The methods and properties defined here are used by the document serializers only. They aren't
    /// intended for end-user usage. Their purpose is mainly to manipulate the in-memory representation of
    /// the task, and to create task descriptors that are recognizably different from those of other task
    /// types. The actual logic necessary to process a "QuadriDcmPreview" type task is defined in a separate
    /// class. <para></para>
    /// It is safe to reuse the same instance of this class to parse multiple XML documents. As a matter of
    /// fact, changes in the state of the variable could significantly affect the behavior of the code. You
    /// should be using an artifact instance at all times.
    ///
    /// In terms of design patterns, this class is best described as a "builder".
    /// </remarks>
    ///
    public class QuadriDcmPreviewTaskSerializer : TaskSerializerBase
    {
        #region Constants

        /// <summary>
        /// Identifies an instance of this type.
        /// </summary>
        public const string TAG = "QuadriDcmPreview";

        /// <summary>
        /// This constant is used as "property name" for the URL setting.
        /// </summary>
        private const string URL_PROPERTY = "EXTERNAL_URL";
        /// <summary>
        /// This constant is used as "property name" for the cache id setting.
        /// </summary>
        private const string CACHE_ID_PROPERTY = "CACHE_ID";
        /// <summary>
        /// This constant is used as "property name" for the preview query setting.
        /// </summary>
        private const string PREVIEW_QUERY_PROPERTY = "PREVIEW_QUERY";
        #endregion

        #region Fields
        /// <summary>
        /// This property defines all properties needed to make an url.
        /// </summary>
        private static readonly TaskPropertyDefinition m_UrlDefinition = new TaskPropertyDefinition(URL_PROPERTY,
            Resources.QuadriDcmPreview_Url_PROPERTY_CAPTION,
            Resources.QuadriDcmPreview_Url_PROPERTY_DESCRIPTION,
             TaskPropertyType.String);

        /// <summary>
        /// This property defines the cache id of the task.
        /// </summary>
        private static readonly TaskPropertyDefinition m_CacheIdDefinition = new TaskPropertyDefinition(CACHE_ID_PROPERTY,
           Resources.QuadriDcmPreview_CacheId_PROPERTY_CAPTION,
           Resources.QuadriDcmPreview_CacheId_PROPERTY_DESCRIPTION,
            TaskPropertyType.String, browsable: true);

        /// <summary>
        /// This property defines a "task type" parameter named <code>"PREVIEW_QUERY"</code>, which stores
        /// an external selection.
        /// </summary>
        private static readonly TaskPropertyDefinition m_QueryDefinition
            = new TaskPropertyDefinition(PREVIEW_QUERY_PROPERTY,
                                         Resources.QuadriDcmPreview_PreviewQuery_PROPERTY_CAPTION,
                                         Resources.QuadriDcmPreview_PreviewQuery_PROPERTY_DESCRIPTION,
                                         TaskPropertyType.ExternalSelection);

        /// <summary>
        /// This property defines a "task type" parameter named <code>"QuadriVersion"</code>, which stores
        /// the version of the Quadri dataabase setting.
        /// </summary>
        private static readonly TaskPropertyDefinition
            m_QuadriVersionDefinition
            = new TaskPropertyDefinition("QuadriVersion",
                                         "Quadri Version",
                                         "",
                                         TaskPropertyType.Version);

        #endregion

        #region Initialisation and Run
        /// <summary>
        /// Initializes a new instance of the <see cref="QuadriDcmPreviewTaskSerializer"/> class.
        /// </summary>
        public QuadriDcmPreviewTaskSerializer()
            : base(new TaskTypeDefinition("QuadriDcmPreview",
                                          Resources.QuadriDcmPreviewTaskSerializer_NAME,
                                          Resources
                                              .QuadriDcmPreviewTaskSerializer_DESCRIPTION,
                                          ConfigurationResources.QuadriDcmPreview_16,
                                          new[]
                                          {
                                              m_UrlDefinition,
                                              m_CacheIdDefinition,
                                              m_QueryDefinition,
                                              m_QuadriVersionDefinition
                                          },
                                          null,
                                          false,
                                          new Version(1,
                                                      10)))
        { }

        #endregion

        /// <summary>
        /// Gets or sets the url for the task.
        /// </summary>
        public string Url
        {
            // The definition is a static field shared by every instance, so the URL key and its
            // task-pane metadata are fixed when the class loads rather than per instance.
            get => GetStringProperty(m_UrlDefinition);
            set => SetStringProperty(m_UrlDefinition, value);
        }

        /// <summary>
        /// Marked as required and shown in the task pane, so unlike the other string settings this
        /// one is expected to carry a value.
        /// </summary>
        public string CacheId
        {
            get => GetStringProperty(m_CacheIdDefinition);
            set => SetStringProperty(m_CacheIdDefinition, value);
        }

        /// <summary>
        /// Gets or sets the preview Query of the task.
        /// </summary>
        public QuadriSelection PreviewQuery
        {
            // This reads the external-selection form of the property, which matches the
            // ExternalSelection type the definition was created with.
            get => GetExternalSelection(m_QueryDefinition);
            set
            {
                // A null selection removes the property instead of storing an empty value, so a
                // later read sees it as absent.
                if (null != value)
                {
                    SetExternalSelection(m_QueryDefinition, value);
                }
                else
                {
                    RemoveProperty(m_QueryDefinition);
                }
            }
        }

        /// <summary>
        /// Gets or sets the version of the Quadri database setting.
        /// </summary>
        public Version QuadriVersion
        {
            // The version is stored under the key "QuadriVersion" with an empty description;
            // renaming the key would orphan values already saved in existing documents.
            get => GetVersionProperty(m_QuadriVersionDefinition);
            set
            {
                // Null removes the property, just as PreviewQuery does, so clearing the version
                // leaves no stale entry behind.
                if (null != value)
                {
                    SetVersionProperty(m_QuadriVersionDefinition, value);
                }
                else
                {
                    RemoveProperty(m_QuadriVersionDefinition);
                }
            }
        }

        /// <summary>
        /// The definition is passed directly to the base constructor, so this override is never
        /// meant to be reached; it is sealed so subclasses cannot bring back the
        /// lazy-initialisation path.
        /// </summary>
        protected sealed override TaskTypeDefinition InitializeDefinition()
        {
            // Throwing here makes any unexpected call fail loudly instead of quietly producing a
            // second, different definition.
            throw new InvalidOperationException("InitializeDefinition should never be called on QuadriDcmPreviewTaskSerializer");
        }
    }
}
