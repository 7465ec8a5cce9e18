using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Novapoint.ImportExport.DwgImport;
using System.Data;

namespace Cyvovo.Novapoint.ImportExport.DWG
{
    /// <summary>
    /// Reader for DWG/DXF files.
    /// </summary>
    public partial class Reader : ImExNovapoint.ImExNovapointFormatReaderBase, IDisposable
    {
        #region - Private CAD class fields -

        /// <summary>
        /// These ids stay 0 until GetCadAttributIds sets them. A key with an empty value in the
        /// mapping file leaves its field unchanged.
        /// </summary>
        private int m_featureTypeSurface;
        private int m_cadAttributeListId;
        private int m_cadAttributeColorId;
        private int m_cadAttributeLayerId;
        private int m_cadAttributeLinetypeId;
        private int m_cadAttributeLinetypeScaleId;
        private int m_cadAttributeLineweightId;
        private int m_cadAttributePlotStyleNameId;
        private int m_cadAttributeThicknessId;

        #endregion

        /// <summary>
        /// General Method to Read Cad surfaces and Attributes.
        /// This method reads DWG files and processes them to return a Quadri Feature Set.
        /// </summary>
        /// <returns>The iObject set</returns>
        protected override IObjectSet OnRead(ImExFormatAdapterOptionsBase imExOptions)
        {
            Cyvovo.Novapoint.Core.QuadriFeatureSet importedObjects = null;
            ReadOptions options = null;
            importedObjects = Read(imExOptions.FileInfo, Model, imExOptions);

            // A null result from Read skips all elevation handling and is returned as is.
            if (importedObjects != null)
            {
                options = imExOptions as ReadOptions;

                // Z coordinates are changed only when at least one option asks for it. With a
                // delta of 0, depths-only off and no undefined elevations, the set is returned as
                // read.
                if (options.ElevationDelta != 0 || options.HasDepthsOnly || options.UndefinedElevation.Count > 0)
                {
                    if (ZAxisModficationWrapper.ChangeCoordinatesAccordingToUserSpecifications(importedObjects, options.ElevationDelta, options.HasDepthsOnly, options.ProgressItem, options.UndefinedElevation) == false)
                    {
                        // If the elevation change fails, the whole read gives null, not the partly
                        // changed set.
                        return null;
                    }

                    GC.KeepAlive(importedObjects);
                }
            }

            return importedObjects;
        }

        /// <summary>
        /// Gets a value indicating whether the reader can create local ids identifiers from attributes
        /// </summary>
        /// <returns>Whether the reader can create local ids identifiers from attributes</returns>
		protected override bool CreateLocalIdFromAttribute()
        {
			// This reader always reports support and does not check the file or the feature.
			return true;
        }

        /// <summary>
        /// Creates a local identifier as a name value. For example: LocalId=@xyz.
        /// </summary>
        /// <param name="feature">The feature</param>
        /// <param name="localIdentifier">A string representating the local identifier</param>
		protected override void CreateLocalIdentifierAsNameValue(Cyvovo.Novapoint.Core.QuadriFeatureItem feature, string localIdentifier)
        {
            // Get the logger to report Exceptions
            ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

			QuadriListAttribute listAttribute = null;
			QuadriStructAttribute structAttribute = null;
			QuadriStringAttribute localIdStringAttribute = null;
			QuadriStringAttribute identifierStringAttribute = null;

			Exception exception = null;

            try
            {
				// An entry is written only when the feature already has this list attribute.
				// Otherwise the call does nothing and reports nothing.
				if (feature.Attributes.ContainsAttribute(1001125))
				{
					listAttribute = (QuadriListAttribute)feature.Attributes.GetAttribute(1001125);
					// Each call appends a new struct entry, so calling it twice for one feature
					// leaves two LocalId entries in the list.
					structAttribute = (QuadriStructAttribute)listAttribute.List.CreateNewAttribute();

					// The entry holds a name sub-attribute with the fixed text "LocalId" and a
					// value sub-attribute with the identifier, giving the name/value pair.
					localIdStringAttribute = (QuadriStringAttribute)structAttribute.SubAttributes.CreateNewAttribute(1001123);
					localIdStringAttribute.SetValue("LocalId");

					identifierStringAttribute = (QuadriStringAttribute)structAttribute.SubAttributes.CreateNewAttribute(1001124);
					identifierStringAttribute.SetValue(localIdentifier);
				}
			}
            catch(Exception ex)
            {
                // Failures such as a failed cast are logged and not rethrown, so the caller cannot
                // tell that no identifier was written.
                exception = ex;
                logger.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// Gets the local identifier stored in the attributes of the feature.
        /// </summary>
        /// <param name="feature">The feature to extract the local identifier from</param>
        /// <returns>The local identifier value or an empty string if none.</returns>
        protected override string GetLocalIdentifierFromAttribute(Cyvovo.Novapoint.Core.QuadriFeatureItem feature)
        {
			QuadriStructAttribute structAttribute = null;
			QuadriStringAttribute identifierStringAttribute = null;

            string localIdentifier = null;
			localIdentifier = string.Empty;

            // Returns an empty string, never null from here, when the struct attribute or its
            // identifier sub-attribute is missing.
            if (feature.Attributes.ContainsAttribute(1001189))
            {
                structAttribute = (QuadriStructAttribute)feature.Attributes.GetAttribute(1001189);

                if (structAttribute.SubAttributes.ContainsAttribute(1001191))
                {
                    identifierStringAttribute = (QuadriStringAttribute)structAttribute.SubAttributes.GetAttribute(1001191);
                    localIdentifier = (string)identifierStringAttribute.GetValue();
                }
            }

            return localIdentifier;
        }

        /// <summary>
        /// Gets the values for all the attribute ids in the attribute id file passed in
        /// </summary>
        private void GetCadAttributIds(string configFile)
        {
          
            string value = null;           
            // Open the configuration file
            ConfigFileForMap cfgXMap = new ConfigFileForMap();
            cfgXMap.OpenXmlConfigFileForMap(configFile);

            value = "";
            // Get FeatureType Cad for 3d faces
            value = cfgXMap.getValue("AcDbFace", 1);
            // An empty value keeps the previous id. A value that is not an Int32 number makes
            // Convert.ToInt32 throw, and ids set before that point keep their new values.
            if (value.Length > 0)
            {
                m_featureTypeSurface = Convert.ToInt32(value);
            }

            // Get ListId for cad attributes
            value = cfgXMap.getValue("acadProperties", 1);
            if (value.Length > 0)
            {
                m_cadAttributeListId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad color
            value = cfgXMap.getValue("acadProperties|color", 1);
            if (value.Length > 0)
            {
                m_cadAttributeColorId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad Layer
            value = cfgXMap.getValue("acadProperties|Layer", 1);
            if (value.Length > 0)
            {
                m_cadAttributeLayerId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad Linetype
            value = cfgXMap.getValue("acadProperties|Linetype", 1);
            if (value.Length > 0)
            {
                m_cadAttributeLinetypeId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad LinetypeScale
            value = cfgXMap.getValue("acadProperties|LinetypeScale", 1);
            if (value.Length > 0)
            {
                m_cadAttributeLinetypeScaleId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad Lineweight
            value = cfgXMap.getValue("acadProperties|Lineweight", 1);
            if (value.Length > 0)
            {
                m_cadAttributeLineweightId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad PlotStyleName
            value = cfgXMap.getValue("acadProperties|PlotStyleName", 1);
            if (value.Length > 0)
            {
                m_cadAttributePlotStyleNameId = Convert.ToInt32(value);
            }

            // Get CadAttributes Cad Thickness
            value = cfgXMap.getValue("acadProperties|Thickness", 1);
            if (value.Length > 0)
            {
                m_cadAttributeThicknessId = Convert.ToInt32(value);
            }
        }

        #region IDisposable Support
        /// <summary>
        /// This reader holds nothing that needs releasing, so there is nothing to free here for
        /// either value of disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public

sealed override void Dispose()
        {
            Dispose(true);
            // Stops a finalizer from running, since Dispose has already been called.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
