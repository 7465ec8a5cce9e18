/*
 * Builds a triangulated network from the scanner point files of a ScannedData item and saves it to
 * that item's result file. Each input file is read, run through its named format script and
 * converted to 3D points, and the points are pooled before triangulation.
 */
using PriveLiaClassLibrary;
using PriveLiaClassLibrary.PointCloudImport;
using FileScriptPair = structure.FileScriptPair;
using structure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace PriveLiaClassLibrary
{
	public class TriangulateScannerData
	{
		private DataManager m_DataManager;

		/// <summary>
		/// Returns -1 to -4 for a null item, an empty result name, a missing result folder or no
		/// input files. Otherwise it returns the triangle count, or -10 when setting the points
		/// reports that code and no triangles exist.
		/// </summary>
		public static int doTriangulate(ScannedData scannerData, FormatCommandManager fcm)
		{
			if (scannerData == null)
				return -1;
			if (scannerData.ResultFileName.Length == 0)
				return -2;
			// A result name with no folder part gives an empty directory name, which does not
			// exist, so it also returns -3.
			if (!Directory.Exists(Path.GetDirectoryName(scannerData.ResultFileName)))
				return -3;
			Collection<FileScriptPair> allInputFiles = scannerData.GetAllInputFiles();
			if (allInputFiles.Count < 1)
				return -4;
			List<CVector3d> scannerPoints = new List<CVector3d>();
			foreach (FileScriptPair fileScriptPair in allInputFiles)
			{
				// A missing data file or a missing script is reported and that pair is skipped, so
				// the remaining pairs still contribute points.
				if (!File.Exists(fileScriptPair.FileName))
				{
					Structure.ProcessInfo(ProcessInfoType.INFO_ERROR, string.Format(Properties.Resources.strErrMissingInputFileForTriangulation, (object)fileScriptPair.FileName));
				}
				else
				{
					FormatScript formatScript = fcm.FindScriptByName(fileScriptPair.ScriptName);
					if (formatScript == null)
					{
						Structure.ProcessInfo(ProcessInfoType.INFO_ERROR, string.Format(Properties.Resources.strErrMissingScriptFileForTriangulation, (object)fileScriptPair.ScriptName));
					}
					else
					{
						FileReader fileReader = new FileReader();
						fileReader.Open(fileScriptPair.FileName);
						FileContent fileContent1 = new FileContent(fileReader.Read());
						FileContent fileContent2 = formatScript.Execute(fileContent1);
						List<CVector3d> cvector3dList = new FileContentToPointCloudConverter().Convert(fileContent2);
						if (cvector3dList.Count > 0)
							scannerPoints.AddRange((IEnumerable<CVector3d>)cvector3dList);
					}
				}
			}
			// The old network is cleared before the new points are set, even when no points were
			// gathered.
			scannerData.ClearTIN();
			int errorID;
			if ((errorID = scannerData.SetScannedPoints(scannerPoints)) == 0)
				scannerData.TriangulationPerformed = scannerData.CreateTIN();
			if (0 < scannerData.NumTriangles)
				scannerData.SaveTIN(scannerData.ResultFileName);
			else if (errorID == -10)
				return -10;
			return scannerData.NumTriangles;
		}
	}
}
