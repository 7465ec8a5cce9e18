using System;
using System.Collections.Generic;
using System.IO;
using NativeStructure = CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class BackgroundImage
	{
		/// <summary>
		/// A new background image of the kind for the line, without an image file; this wrapper
		/// owns it until the line takes it.
		/// </summary>
		public unsafe BackgroundImage(RefLine pRefLine, BackgroundImageEntity type)
			: this(NativeStructure.NativeRecord.New<NativeStructure.CBackgroundImage>(), true)
		{
			NativeStructure.NativeRecord.Set(m_native, "Type", (int)type);
			NativeStructure.NativeRecord.Set(m_native, "RefLineNo", pRefLine.GetRefLineNo());
		}

		/// <summary>
		/// The image file the user chose (path) and its copy in the background image folder (file);
		/// "" for both before one is set.
		/// </summary>
		public unsafe void GetBackgroundImage(out string path, out string file)
		{
			path = NativeStructure.NativeRecord.Get<string>(m_native, "ImagePath") ?? "";
			file = NativeStructure.NativeRecord.Get<string>(m_native, "ImageFile") ?? "";
		}

		/// <summary>
		/// Shows the image file: it is copied into the background image folder (made when missing),
		/// unless a file of its name is there already; file is the copy. A missing image file is
		/// kept as chosen, with no copy ("").
		/// </summary>
		public unsafe void SetBackgroundImage(string path, string repository, out string file)
		{
			file = "";
			if (File.Exists(path) && !string.IsNullOrEmpty(repository))
			{
				Directory.CreateDirectory(repository);
				file = Path.Combine(repository, Path.GetFileName(path));
				if (!File.Exists(file))
					File.Copy(path, file);
			}
			NativeStructure.NativeRecord.Set(m_native, "ImagePath", path ?? "");
			NativeStructure.NativeRecord.Set(m_native, "ImageFile", file);
		}

		/// <summary>
		/// How many points the image is placed by on the plan drawing.
		/// </summary>
		public unsafe short NumberOfPoints()
		{
			List<IntPtr> points = NativeStructure.NativeRecord.Get<List<IntPtr>>(m_native, "GeoPoints");
			return (short)(points == null ? 0 : points.Count);
		}
	}
}
