using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Converts file lines with three numeric fields into a list of 3D points.
	/// </summary>
	/// <remarks>
	/// Lines that cannot be converted are collected in UnconvertedLines.
	/// </remarks>
	public class FileContentToPointCloudConverter : IFileContentConverter<List<Vec3D>>
	{
		#region private properties & membervariables

		/// <summary>
		/// Never cleared, so rejected lines from earlier Convert calls stay here alongside those
		/// from later calls.
		/// </summary>
		private List<FileLine> m_UnconvertedLines = new List<FileLine>();

		#endregion private properties & membervariables

		#region public properties

		public ReadOnlyCollection<FileLine> UnconvertedLines
		{
			get
			{
				return m_UnconvertedLines.AsReadOnly();
			}
		}

		#endregion public properties

		#region public methods

		public List<Vec3D> Convert(FileContent content)
		{
			List<Vec3D> pc = new List<Vec3D>();

			// A null content yields an empty list and records nothing.
			if (content != null)
			{
				foreach (FileLine line in content)
				{
					if (line.Result.Count == 3)
					{
						bool allOk = true;

						double x = 0;
						double y = 0;
						double z = 0;

						allOk &= ToDouble(line.Result[0], out x);
						allOk &= ToDouble(line.Result[1], out y);
						allOk &= ToDouble(line.Result[2], out z);

						if (allOk)
						{
							pc.Add(new Vec3D(x, y, z));
						}
						else
						{
							m_UnconvertedLines.Add(line);
						}
					}
					else
					{
						m_UnconvertedLines.Add(line);
					}
				}
			}

			return pc;
		}
		#endregion public methods

		#region private auxiliaries
		private bool ToDouble(string input, out double outValue)
		{
			outValue = 0;
			bool isSuccessed = Double.TryParse(input, out outValue);
			if (!isSuccessed)
			{
				// Example: with a current separator of ',', nfds stays '.', so "1.5" becomes "1,5"
				// before the second parse; when the current separator is '.', commas are replaced
				// instead.
				char nds = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
				char nfds = '.';
				if (nds == '.')
				{
					nfds = ',';
				}
				input = input.Replace(nfds, nds);
				isSuccessed = Double.TryParse(input, out outValue);
			}

			return isSuccessed;
		}
		#endregion
	}
}
