/*
 * Loads GML features into the current QuadriModel, then applies the elevation, phase and date
 * settings from the read options. It can also resolve a GML file's srsName attribute into
 * projected and vertical CRS ids. OnRead wraps the read in BeginUpdate on the model, and once Read
 * returns a feature set, EndUpdate runs in a finally block. OnPreReadCrs reads the CRS from an
 * EPSG token in srsName and looks it up in the geodetic parameter installation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Quadri.GeodeticParameters;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    public partial class Reader : Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatReaderBase, IDisposable


    {
        #region Dispose
        /// <summary>
        /// Releases resources held by the reader.
        /// </summary>
        /// <param name="disposing"> True if disposing resources, false when called from finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Free resources
        /// </summary>
        public  sealed override void Dispose()
        {
            // Cleanup my allocations
            Dispose(true);
            // Don't call any Finalizer if calling Dispose!
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Constructor
        public Reader()
        {
            m_Log.Debug(MethodBase.GetCurrentMethod().DeclaringType + " Created");
        }
        #endregion

        /// <summary>
        /// Returns the adjusted feature set, or null if the model is not a QuadriModel, if Read
        /// yields nothing, or if the elevation adjustment reports failure.
        /// </summary>
        protected override IObjectSet OnRead(ImExFormatAdapterOptionsBase options)
        {
            ReadOptionsBase readOptionsBase = null;
            QuadriFeatureSet qfs = null;
            QuadriModel qm = null;
			qfs = null;
            readOptionsBase = null;

            // In weird occassions the reading might not be able to create a model to operate on
            if ((qm=this.Model as QuadriModel) == null)
                return null;
            qm.BeginUpdate();
            qfs = Read(options,qm);
            if (qfs ==null)
                return null;
            try
            {
                readOptionsBase = options as ReadOptionsBase;
                // Coordinates are changed only when a nonzero delta is set, when depths-only is
                // on, or when undefined elevations are listed, so a default read skips this pass.
                if ((readOptionsBase.ElevationDelta != 0) || (readOptionsBase.HasDepthsOnly) || (readOptionsBase.UndefinedElevation.Count>0))
                {
                    IProgressItem progress = readOptionsBase.ProgressItem;
                    if (!(ZAxisModficationWrapper.ChangeCoordinatesAccordingToUserSpecifications((QuadriFeatureSet)qfs, (double)readOptionsBase.ElevationDelta, readOptionsBase.HasDepthsOnly, (IProgressItem)progress, readOptionsBase.UndefinedElevation)))
                        return null;
                }
                SetPhaseToFeaturesWrapper.SetPhase(qfs, readOptionsBase.Phase);
                SetDateToFeaturesWrapper.SetDate(qfs, readOptionsBase.StartDate, readOptionsBase.EndDate, readOptionsBase.IsEndDateSet);
            }
            finally
            {
                // Runs on both the failed-adjustment return and on exceptions, so every path after
                // Read closes the BeginUpdate.
                qm.EndUpdate();
                GC.KeepAlive(qfs);
            }
            return qfs;
        }

		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		protected override bool OnPreReadCrs(ref int projectedId, ref int verticalId, string file)
		{
            XmlDocument doc = null;

            try
            {
                // Load the GML file
                doc = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities that the
                // file refers to.
                doc.XmlResolver = null;
                doc.Load(file);

                // Fetch the CRS declaration
                XmlAttribute attr = Module1.FindAttributeRecursive(doc.DocumentElement, "srsName");
                if (attr == null)
                    return false;

                // Upper-casing lets lower-case spellings such as "epsg" match the token test
                // below.
                string crs = attr.Value.ToUpperInvariant();
                if (crs.Contains("EPSG"))
                {
                    // Get the epsg code
                    var splitList = new List<string>() { ":", "/", "//" };
                    // For "urn:ogc:def:crs:EPSG::1234" the tokens are URN, OGC, DEF, CRS, EPSG,
                    // 1234, with empty pieces dropped.
                    var tokens = crs.Split(splitList.ToArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < tokens.Length; ++i)
                    {
                        if (tokens[i] == "EPSG")
                        {
                            long epsgCode = 0;
                            // The code is taken from the last token, not the one after EPSG.
                            // Whether or not it parses, the first EPSG token ends the method with
                            // true, leaving the ids unchanged on a parse failure.
                            if (long.TryParse(tokens[tokens.Length - 1], out epsgCode))
                            {
                                var container = GeodeticParametersContainer.Create(GeodeticParametersContainer.CreateOptions.UseDefaultInstallation);
                                // A compound match supplies both ids. Otherwise the code itself
                                // becomes the projected id and the vertical id is set to -1.
                                var par = container.FindCompoundGeodeticParameter((int)epsgCode, false);
                                if (null != par)
                                {
                                    projectedId = par.ProjectedGeodeticParameter.Id;
                                    verticalId = par.VerticalGeodeticParameter.Id;
                                }
                                else
                                {
                                    // It's not a compound CRS it seems
                                    verticalId = -1;
                                    projectedId = (int)epsgCode;
                                }
                            }
                            return true;
                        }
                    }
                }
                // Reached when no EPSG token exists. The message goes to the user log, and the
                // method still returns true with the ids untouched.
                log4net.ILog log = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                if (log != null)
                    log.Error( Resources.UnknownCRSDeclaration + crs);
            }
            catch (Exception ex)
            {
                // Any load or lookup error resets projectedId to 0 and reports failure. verticalId
                // keeps whatever value it had.
                m_Log.Error("Failed to Read CRS", ex);
                projectedId = 0;
                return false;
            }

			return true;
		}

        /// <summary>
        /// One static logger shared by all reader instances, named after the declaring type.
        /// </summary>
        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
