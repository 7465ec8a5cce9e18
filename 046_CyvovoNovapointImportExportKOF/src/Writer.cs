using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.ImportExport.KOF.Properties;
using Cyvovo.Novapoint.Toolkits;

#pragma warning disable 1591

namespace Cyvovo.Novapoint.ImportExport.KOF
{
	/// <summary>
	/// Exports model data to the KOF format by way of a temporary working folder.
	/// </summary>
	public class Writer : ImExFormatWriterBase
    {
        private string tempPath;

        public Writer()
        {
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        private int m_stepNo;
        private bool m_cancel = false;
        private string m_tmodName;
        private string m_exportedFileName;
        private string m_tempDir;
        private string m_exportedDirectory;

        private ILog log = null;

        /// <summary>
        /// Writes the features (the options' selection when it is to be used, else the whole model) to the KOF file
        /// of the options: a point of a feature as a coordinate record (05), a curve as a line (09_91, its points,
        /// 09_99), each with the feature's name and its Code attribute. KOF gives north (X) before east (Y).
        /// </summary>
        public override bool OnWrite(ImExFormatAdapterOptionsBase options)
        {
            var model = Model as QuadriModel;
            if (model == null)
            {
                log.Warn("Model is null return from export!");
                return false;
            }
            var writerOptions = options as ImExNovapointWriterOptions;
            QuadriFeatureSet features = writerOptions != null && writerOptions.UseSelection && writerOptions.SelectedQuadriFeatures != null
                ? writerOptions.SelectedQuadriFeatures
                : model.Project.GetCompleteFeatureSet();

            var lines = new List<string> { "-05 PPPPPPPPPP KKKKKKKK XXXXXXXX.XXX YYYYYYY.YYY ZZZZ.ZZZ" };
            foreach (QuadriFeatureItem feature in ImportFileTaskAndFeatureToolkit.FeatureSetToList(features))
            {
                QuadriAttributeType codeType = Reader.FindAttributeType(feature.FeatureType, Reader.CodeAttributeName);
                QuadriBaseAttribute codeAttribute;
                string code = codeType != null && feature.Attributes.TryGetAttribute(codeType.Id, out codeAttribute) && codeAttribute.HasValue
                    ? Convert.ToString(codeAttribute.GetValue(), CultureInfo.InvariantCulture)
                    : string.Empty;
                for (int i = 0; i < feature.SpatialAttributes.Count; i++)
                {
                    QuadriBaseSpatialAttribute spatial = feature.SpatialAttributes.GetAttributeAt(i);
                    var points = spatial as QuadriPoint3DAttribute;
                    var curves = spatial as QuadriCurve3DAttribute;
                    if (points != null)
                    {
                        for (int p = 0; p < points.Points.Count; p++)
                        {
                            lines.Add(CoordinateRecord(feature.Name, code, points.Points.GetPointAt(p).GetPoint3D()));
                        }
                    }
                    else if (curves != null)
                    {
                        for (int c = 0; c < curves.Curves.Count; c++)
                        {
                            lines.Add(" 09_91");
                            foreach (Cyvovo.Core.Math.Point3D point in curves.Curves.GetCurveAt(c).GetLineString3D())
                            {
                                lines.Add(CoordinateRecord(feature.Name, code, point));
                            }
                            lines.Add(" 09_99");
                        }
                    }
                }
            }
            try
            {
                File.WriteAllLines(options.FileInfo.FullName, lines, Reader.FileEncoding);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                log.Error(string.Format(Resources.CannotWriteToFile, options.FileInfo.FullName), e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A coordinate record: name (10 characters) and code (8) cut to their columns, north, east and height.
        /// </summary>
        private static string CoordinateRecord(string name, string code, Cyvovo.Core.Math.Point3D point)
        {
            return string.Format(CultureInfo.InvariantCulture, " 05 {0,-10} {1,-8} {2,12:F3} {3,11:F3} {4,8:F3}",
                Cut(name, 10), Cut(code, 8), point.Y, point.X, point.Z);
        }

        private static string Cut(string text, int length)
        {
            text = text ?? string.Empty;
            return text.Length > length ? text.Substring(0, length) : text;
        }

        #region IDisposable implementation

        private void DisposeManagedResources()
        {
        }

        // This code added to correctly implement the disposable pattern.
        public sealed override void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                DisposeManagedResources();
            }
        }
        #endregion IDisposable implementation

        /// <summary>
        /// Copies the value into a 4-byte block from Imports.malloc. Nothing here frees it, so the
        /// caller owns the block.
        /// </summary>
        private unsafe int* intPtr(int value)
        {
            int* iPtr = (int*)Imports.malloc(4uL);
            *iPtr = value;
            return iPtr;
        }

        /// <summary>
        /// Copies the value into an 8-byte block from Imports.malloc. The caller owns and must free
        /// it.
        /// </summary>
        private unsafe double* doublePtr(double value)
        {
            double* dPtr = (double*)Imports.malloc(8uL);
            *dPtr = value;
            return dPtr;
        }

        /// <summary>
        /// The file name must contain ".KOF" in any letter case. The model name is the part before
        /// the last occurrence, so "Road.kof" gives "Road".
        /// </summary>
        private void directorySetup(FileInfo filename)
        {
            string tempPath;
            string strFilename = filename.Name.ToString();
            int intFileIndex = strFilename.ToUpper().LastIndexOf(".KOF");
            tempPath = ImExToolkit.TempPath("KOF");
            m_tempDir = tempPath;
            ImExToolkit.TempDir(tempPath);
            m_tmodName = ImExToolkit.TempPath("KOF") + @"\" + strFilename.Substring(0, intFileIndex);
            m_exportedDirectory = filename.Directory.ToString();
        }
    }
}
