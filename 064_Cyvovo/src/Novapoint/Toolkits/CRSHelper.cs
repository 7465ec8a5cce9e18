/*
 * Sets the coordinate reference system on import options before a file is read and converted. It
 * decides whether to ask the user or read the CRS from the files, whether a coordinate
 * transformation is needed, and falls back to the destination project's CRS when the adapter does
 * not allow a CRS check. Every method changes the OpenFileToolOptions it is given in place and
 * returns a process status only where a prompt or file read can fail. It also loads custom CRS
 * files as byte blobs tagged by file extension.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
    public static class CRSHelper
    {
        /// <summary>
        /// True when the model, its project or its CRS is null, or when the CRS exists but is
        /// marked undefined. The null-conditional chain stops at the first null.
        /// </summary>
        public static bool HasNoCrs(QuadriModel model)
        {
            return model?.Project?.CRS == null || model.Project.CRS.IsUndefined;
        }

        /// <summary>
        /// Has three outcomes. A task rerun with CRS data already present is handled without a
        /// prompt. Missing CRS data or changed source files lead to a prompt or a file read. In any
        /// other case the options are left alone and COMPLETED is returned.
        /// </summary>
        public static ImExProcessStatus SetCrsRelatedDataForReRead(OpenFileToolOptions fileOptions, ref ConvertModelToolOptions convertOptions, ImportExecutionMode executionMode)
        {
            var status = ImExProcessStatus.COMPLETED;

            // Do not ask user if simple Rerun of files at Task Management
            if (executionMode == ImportExecutionMode.TASK_RERUN &&
                (fileOptions.HasUserDefinedCrs || fileOptions.IsCrsDataSet()))
            {
                // User-defined CRS settings have their transformation parameters reset before the
                // transformation need is recomputed.
                if (fileOptions.HasUserDefinedCrs)
                {
                    fileOptions.ResetTransformationParameters();
                }

                convertOptions.IsTransformationNeeded = fileOptions.IsTransformationRequired();
                if (fileOptions.IsTransformationNeeded)
                {
                    fileOptions.IsTransformationAvailable = true;
                    fileOptions.SetToCrs();
                }
            }
            else if (!fileOptions.IsCrsDataSet() || fileOptions.IsOriginalFilesChanged)
            {
                CrsImportSetting controller = new CrsImportSetting(fileOptions);
                if (!fileOptions.IsCrsChanged && fileOptions.Adapter.AllowCrsCheck())
                {
                    ICrsData usersCrsDataCode = new CrsData();
                    status = controller.GetCrsFromUserOrFile(ref usersCrsDataCode, fileOptions.Adapter, fileOptions.Filenames, fileOptions.IsFeatureService);
                    // Cleared before the status is checked, so a cancelled or failed read still
                    // marks the files as handled.
                    fileOptions.IsOriginalFilesChanged = false;
                    if (status == ImExProcessStatus.COMPLETED)
                    {
                        // Two separate CrsData objects are built, so that a later change to one
                        // property does not affect the other.
                        fileOptions.CrsData = new CrsData(usersCrsDataCode);
                        fileOptions.UserDefinedCrsData = new CrsData(usersCrsDataCode);
                    }
                    else
                    {
                        return status;
                    }
                }
                else if (!fileOptions.Adapter.AllowCrsCheck())
                {
                    fileOptions.CrsData = new CrsData(fileOptions.DestinationModel.Project.CRS);
                }
            }
            return status;
        }



        /// <summary>
        /// Always queries the CRS for the given file list, unless the adapter disallows checks. In
        /// that case UserDefinedCrsData is made to refer to the same object as CrsData.
        /// </summary>
        public static ImExProcessStatus SetCrsRelatedData(OpenFileToolOptions fileOptions,  Collection<string> files)
        {
            var status = ImExProcessStatus.COMPLETED;

            CrsImportSetting controller = new CrsImportSetting(fileOptions);

            if (!fileOptions.Adapter.AllowCrsCheck())
            {
                fileOptions.UserDefinedCrsData = fileOptions.CrsData;
                return status;
            }

            ICrsData usersCrsDataCode = new CrsData();
            // On a status other than COMPLETED, CrsData and UserDefinedCrsData keep their previous
            // values.
            status = controller.GetCrsFromUserOrFile(ref usersCrsDataCode, fileOptions.Adapter, files, fileOptions.IsFeatureService);
            if (status == ImExProcessStatus.COMPLETED)
            {
                fileOptions.CrsData = new CrsData(usersCrsDataCode);
                fileOptions.UserDefinedCrsData = new CrsData(usersCrsDataCode);
            }

            // Check if transformation is needed
            if (fileOptions.IsTransformationAvailable && fileOptions.IsTransformationNeeded)
            {
                fileOptions.HasCoordinateTransformation = true;
                fileOptions.FromCrs = usersCrsDataCode;
            }
            return status;
        }

        /// <summary>
        /// Turns off transformation on both option objects and uses the destination project's CRS
        /// as the file CRS.
        /// </summary>
        public static void SetOptionsForNoneCrs(OpenFileToolOptions fileOptions,
            ConvertModelToolOptions convertOptions)
        {
            fileOptions.IsTransformationAvailable = false;
            fileOptions.IsTransformationNeeded = false;
            convertOptions.IsTransformationNeeded = false;
            fileOptions.CrsData = new CrsData( fileOptions.DestinationModel.Project.CRS);
        }

        /// <summary>
        /// Same as SetOptionsForNoneCrs, for callers that have no ConvertModelToolOptions.
        /// </summary>
        public static void SetFileOptionsForNoCrs(OpenFileToolOptions fileOptions)
        {
            fileOptions.IsTransformationAvailable = false;
            fileOptions.IsTransformationNeeded = false;
            fileOptions.CrsData = new CrsData(fileOptions.DestinationModel.Project.CRS);
        }
        /// <summary>
        /// Returns a one-element list with the whole file as a blob, or an empty list when the name
        /// is empty or the file does not exist.
        /// </summary>
        public static List<CrsPackage> ReadCustomCrsFile(string fullFileName)
        {
            if (!string.IsNullOrEmpty(fullFileName) && File.Exists(fullFileName))
            {
                var fileContent = File.ReadAllBytes(fullFileName);
                var crsPackage = new CrsPackage()
                {
                    Blob = fileContent,
                    TypeOfBlob = CRSHelper.GetTypeOfBlob(fullFileName),
                };

                return new List<CrsPackage> { crsPackage };
            }

            return new List<CrsPackage>();
        }

        public static string GetTypeOfBlob(string fileName)
        {
            // The extension is upper-cased, so ".jxl" and ".JXL" both map to "JXL". Any other
            // extension gives an empty type.
            var extension = Path.GetExtension(fileName).ToUpper();
            switch (extension)
            {
                case ".JXL":
                    return "JXL";
                case ".DC":
                    return "DC";
            }

            return string.Empty;
        }
    }
}
