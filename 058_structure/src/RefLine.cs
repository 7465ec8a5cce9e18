using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps a native reference line: the line the tunnel is laid out along, with its number, its
	/// chainage range and the elements placed on it. Rock support elements added to the line are copied
	/// in, free space zones are taken as they are; the wrappers handed out for the line's elements do
	/// not own them.
	/// </summary>
	public class RefLine : IDisposable
	{
		private unsafe CBaseRefLine* m_native;

		private bool m_bdeleteUnmanaged;

		public unsafe RefLine(CBaseRefLine* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_bdeleteUnmanaged = deleteNative;
		}

		/// <summary>
		/// A new, empty reference line of its own with the given number.
		/// </summary>
		public unsafe RefLine(int refLineNo) : this(NativeMethods.CBaseRefLine_New(refLineNo), true)
		{
		}

		/// <summary>
		/// Another wrapper of a line known by its handle (BaseNativeIP); it does not own the line.
		/// </summary>
		public unsafe RefLine(IntPtr native) : this((CBaseRefLine*)native, false)
		{
		}

		public RefLine() : this(0)
		{
		}

		/// <summary>
		/// A copy of the line with copies of all its elements, owned by the new wrapper (as
		/// CloneElement).
		/// </summary>
		public unsafe RefLine(RefLine other) : this(NativeMethods.CBaseRefLine_Clone(other.m_native), true)
		{
		}

		public unsafe CBaseRefLine* Native
		{
			get { return m_native; }
		}

		/// <summary>
		/// A copy of the line with copies of all its elements, owned by the new wrapper.
		/// </summary>
		public unsafe RefLine CloneElement()
		{
			return new RefLine(NativeMethods.CBaseRefLine_Clone(m_native), true);
		}

		public unsafe CBaseRefLine* GetNative()
		{
			return m_native;
		}

		public void DoNotFreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = false;
		}

		public void FreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = true;
		}

		/// <summary>
		/// The line's name (a line of its own, such as the profile library's preview line).
		/// </summary>
		public unsafe void SetName(string name)
		{
			NativeRecord.Set(m_native, "Name", name ?? "");
		}

		public unsafe int GetRefLineNo()
		{
			return NativeMethods.CBaseRefLine_GetRefLineNo(m_native);
		}

		public unsafe void SetRefLineNo(int refLineNo)
		{
			NativeMethods.CBaseRefLine_SetRefLineNo(m_native, refLineNo);
		}

		public unsafe double GetFromChainage()
		{
			return NativeMethods.CBaseRefLine_GetFromChainage(m_native);
		}

		public unsafe void SetFromChainage(double chainage)
		{
			NativeMethods.CBaseRefLine_SetFromChainage(m_native, chainage);
		}

		public unsafe double GetToChainage()
		{
			return NativeMethods.CBaseRefLine_GetToChainage(m_native);
		}

		public unsafe void SetToChainage(double chainage)
		{
			NativeMethods.CBaseRefLine_SetToChainage(m_native, chainage);
		}

		/// <summary>
		/// Whether the tunnel is blasted against the direction of rising chainage.
		/// </summary>
		public unsafe bool IsBlastDirectionInverted()
		{
			return NativeMethods.CBaseRefLine_IsBlastDirectionInverted(m_native);
		}

		/// <summary>
		/// The road model (geometry) file the line is laid out on.
		/// </summary>
		public unsafe string GetPathToRoadGeom()
		{
			return NativeRecord.Get<string>(m_native, "PathToRoadGeom") ?? "";
		}

		public unsafe void SetPathToRoadGeom(string path)
		{
			NativeRecord.Set(m_native, "PathToRoadGeom", path ?? "");
		}

		/// <summary>
		/// The name of the road model's task (a road model in the model is named by its task's GUID);
		/// the road model file's name when it names no task.
		/// </summary>
		public string GetRoadTaskName()
		{
			string road = GetPathToRoadGeom();
			string name = road == "" ? "" : Module1.GetTaskName(road.Trim('{', '}'));
			return name != "" ? name : System.IO.Path.GetFileNameWithoutExtension(road);
		}

		/// <summary>
		/// The name of the design task the line was read from (the task whose structure file is the
		/// line's geometry file); "" for a line read from a file of its own.
		/// </summary>
		public string GetDesignTaskName()
		{
			string file = GetPathToGeometryFileName();
			string folder = file == "" ? "" : System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(file));
			return folder != "" && Module1.GetTaskStructureFile(folder) == file ? Module1.GetTaskName(folder) : "";
		}

		/// <summary>
		/// The tunnel project file the line was opened from.
		/// </summary>
		public unsafe string GetPathToTunnelProject()
		{
			return NativeRecord.Get<string>(m_native, "PathToTunnelProject") ?? "";
		}

		public unsafe void SetPathToTunnelProject(string path)
		{
			NativeRecord.Set(m_native, "PathToTunnelProject", path ?? "");
		}

		/// <summary>
		/// The tunnel geometry file the line was read from.
		/// </summary>
		public unsafe string GetPathToGeometryFileName()
		{
			return NativeRecord.Get<string>(m_native, "PathToGeometryFileName") ?? "";
		}

		public unsafe void SetPathToGeometryFileName(string path)
		{
			NativeRecord.Set(m_native, "PathToGeometryFileName", path ?? "");
		}

		#region Plan drawing filters

		/// <summary>
		/// Whether the plan drawing of the line shows an entity of the given kind (it does until
		/// told otherwise).
		/// </summary>
		private unsafe bool GetPlanDrawingFilter(string kind, int entity)
		{
			string name = "PlanDrawingHides" + kind + entity;
			return !NativeRecord.Has(m_native, name) || !NativeRecord.Get<bool>(m_native, name);
		}

		private unsafe void SetPlanDrawingFilter(string kind, int entity, bool show)
		{
			NativeRecord.Set(m_native, "PlanDrawingHides" + kind + entity, !show);
		}

		public void SetPlanDrawingGeologyFilter(GeologyEntity entity, bool show)
		{
			SetPlanDrawingFilter("Geology", (int)entity, show);
		}

		public bool GetPlanDrawingGeologyFilter(GeologyEntity entity)
		{
			return GetPlanDrawingFilter("Geology", (int)entity);
		}

		public void SetPlanDrawingRSFilter(RockSupportIndex entity, bool show)
		{
			SetPlanDrawingFilter("RockSupport", (int)entity, show);
		}

		public bool GetPlanDrawingRSFilter(RockSupportIndex entity)
		{
			return GetPlanDrawingFilter("RockSupport", (int)entity);
		}

		public void SetPlanDrawingLeakageFilter(RockSupportIndex entity, bool show)
		{
			SetPlanDrawingFilter("Leakage", (int)entity, show);
		}

		public void SetPlanDrawingWaterFrostFilter(RockSupportIndex entity, bool show)
		{
			SetPlanDrawingFilter("WaterFrost", (int)entity, show);
		}

		public void SetPlanDrawingBackgroundImageFilter(BackgroundImageEntity entity, bool show)
		{
			SetPlanDrawingFilter("BackgroundImage", (int)entity, show);
		}

		public void SetPlanDrawingDocumentationFilter(DocumentEntity entity, bool show)
		{
			SetPlanDrawingFilter("Documentation", (int)entity, show);
		}

		public void SetPlanDrawingBlastFilter(RockSupportIndex entity, bool show)
		{
			SetPlanDrawingFilter("Blast", (int)entity, show);
		}

		public void SetPlanDrawingAnnotationFilter(DrawingAnnotationEntity entity, bool show)
		{
			SetPlanDrawingFilter("Annotation", (int)entity, show);
		}

		/// <summary>
		/// Whether the plan drawing shows one part (Q value, rock type, strike and dip...) of the
		/// entities of a geology kind.
		/// </summary>
		public void SetPlanDrawingSubGeologyFilter(GeologyEntity entity, GeologySubEntity subEntity, bool show)
		{
			SetPlanDrawingFilter("Geology" + (int)entity + "_", (int)subEntity, show);
		}

		#endregion Plan drawing filters

		/// <summary>
		/// The terrain model file chosen for a road project ("" when none has been).
		/// </summary>
		public static string GetTerrainFilePath(string roadProjectFile)
		{
			return NativeMethods.CBaseRefLine_GetTerrainFilePath(roadProjectFile);
		}

		public static void SetTerrainFilePath(string terrainFile, string roadProjectFile)
		{
			NativeMethods.CBaseRefLine_SetTerrainFilePath(terrainFile, roadProjectFile);
		}

		#region Inner tunnel profiles and road surfaces

		/// <summary>
		/// The first inner tunnel profile along the line (the one starting at the lowest chainage);
		/// null when the line has none.
		/// </summary>
		public unsafe IBaseInnerTunnelProfileWrapper GetFirstInnerTunnelProfile()
		{
			BaseInnerTunnelProfile first = null;
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseInnerTunnelProfile"))
			{
				BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
				profile.NativeProfile = element;
				if (first == null || profile.FromChainage < first.FromChainage)
					first = profile;
			}
			return first;
		}

		/// <summary>
		/// The inner tunnel profile whose chainage range holds the chainage; null when there is none.
		/// </summary>
		public unsafe IBaseInnerTunnelProfileWrapper GetInnerTunnelProfilePtr(double chainage)
		{
			foreach (IntPtr element in ElementsAt("CBaseInnerTunnelProfile", chainage))
			{
				BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
				profile.NativeProfile = element;
				return profile;
			}
			return null;
		}

		/// <summary>
		/// Puts the profile itself on the line, which holds it from then on: 1 when added, 0 for a
		/// profile the line cannot hold.
		/// </summary>
		public unsafe int AddInnerTunnelProfile(IBaseInnerTunnelProfileWrapper profile)
		{
			BaseInnerTunnelProfile innerProfile = profile as BaseInnerTunnelProfile;
			if (innerProfile == null)
				return 0;
			NativeMethods.CBaseRefLine_AttachElement(m_native, "CBaseInnerTunnelProfile", (void*)innerProfile.NativeProfile);
			return 1;
		}

		/// <summary>
		/// Whether another inner tunnel profile of the line than the given one shares part of the
		/// chainage range (profiles may meet end to end).
		/// </summary>
		public unsafe bool IsInnerTunnelOverlappingInRange(IBaseInnerTunnelProfileWrapper profile, double fromChainage, double toChainage)
		{
			BaseInnerTunnelProfile innerProfile = profile as BaseInnerTunnelProfile;
			return IsElementOverlappingInRange("CBaseInnerTunnelProfile", innerProfile == null ? null : (void*)innerProfile.NativeProfile, fromChainage, toChainage);
		}

		/// <summary>
		/// The line's inner tunnel profile takes the values of the edited copy; false, with the
		/// reason, when the line does not hold the profile.
		/// </summary>
		public unsafe bool UpdateInnerTunnelProfile(IBaseInnerTunnelProfileWrapper original, IBaseInnerTunnelProfileWrapper edited, ref string error)
		{
			BaseInnerTunnelProfile from = edited as BaseInnerTunnelProfile, to = original as BaseInnerTunnelProfile;
			return UpdateElement("CBaseInnerTunnelProfile", to == null ? null : (void*)to.NativeProfile, from == null ? null : (void*)from.NativeProfile, "inner tunnel profile", ref error);
		}

		/// <summary>
		/// Whether the inner tunnel profile's values can be kept on the line (1), else 0 with why,
		/// in the form the structure's messages are written in: a chainage range of some length
		/// within the line's, a profile type, no other inner tunnel profile overlapping, a turning
		/// profile's turning points on the road and a free-form profile's template named.
		/// </summary>
		public int ValidateInnerProfileProperties(IBaseInnerTunnelProfileWrapper profile, ref string message)
		{
			double from = profile.FromChainage, to = profile.ToChainage;
			if (to <= from)
				message = "The inner tunnel profile does not end after it starts./e";
			else if (GetToChainage() > GetFromChainage() && (from < GetFromChainage() || to > GetToChainage()))
				message = "The inner tunnel profile lies outside the reference line./e";
			else if (profile.ProfileType <= ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_INVALID_VALUE || profile.ProfileType >= ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_MAX_VALUE)
				message = "The inner tunnel profile has no profile type./e";
			else if (IsInnerTunnelOverlappingInRange(profile, from, to))
				message = "The inner tunnel profile overlaps another inner tunnel profile./e";
			else if (profile.TunnelRotationMode != 0 && profile.TunnelRotationLeftPoint > profile.TunnelRotationRightPoint)
				message = "The left turning point of the inner tunnel profile lies right of its right turning point./e";
			else if (profile.ProfileType == ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_FREEFORM && profile.ProfileProperName.Length == 0)
				message = "The free-form inner tunnel profile names no template./e";
			else
				return 1;
			return 0;
		}

		/// <summary>
		/// Makes each parametric perimeter of the line a left/right perimeter where the inner tunnel
		/// profiles under it turn their sides each on its own, and an ordinary one where they do not:
		/// 1 when done, 0 when a perimeter lies over both kinds of inner tunnel profile.
		/// </summary>
		public unsafe int SyncPerimeterTypesWithInnerProfileTypes()
		{
			int result = 1;
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBasePerimeter"))
			{
				BasePerimeter perimeter = new BasePerimeter { NativeProfile = element };
				if (perimeter.PerimeterType != PerimeterTypeDefs.PerimeterTypes_e.perimeterParam)
					continue;
				bool leftRight = false, ordinary = false;
				foreach (IntPtr innerElement in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseInnerTunnelProfile"))
				{
					BaseInnerTunnelProfile inner = new BaseInnerTunnelProfile { NativeProfile = innerElement };
					if (inner.FromChainage >= perimeter.ToChainage || inner.ToChainage <= perimeter.FromChainage)
						continue;
					if (inner.ProfileType == ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_LEFTRIGHT)
						leftRight = true;
					else
						ordinary = true;
				}
				if (leftRight && ordinary)
					result = 0;
				else if (leftRight)
					perimeter.ProfileType = ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight;
				else if (perimeter.ProfileType == ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight)
					perimeter.ProfileType = ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParam;
			}
			return result;
		}

		/// <summary>
		/// The number of the road surface point on the line itself (offset 0) in the line's first
		/// road profile: the point a profile turns about unless told otherwise; 0 (the reference
		/// point's number) when the line has no road profile.
		/// </summary>
		public unsafe double GetRoadModelReferenceSurface()
		{
			IntPtr[] profiles = NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseRoadProfile");
			if (profiles.Length > 0)
			{
				List<IntPtr> surface = NativeRecord.Get<List<IntPtr>>((void*)profiles[0], "RoadSurface");
				if (surface != null)
					foreach (IntPtr point in surface)
						if (Module1.kro((CBaseSectPoint*)point, double.NaN) == 0.0)
							return Module1.krt((CBaseSectPoint*)point);
			}
			return 0;
		}

		/// <summary>
		/// The area within the perimeter at the chainage down to the base (1 the contractual base, 2
		/// the designed base): the perimeter keeps its outline down to each base (section points,
		/// left to right, under "Outline" and the base's number), closed along the base. NaN where
		/// the line has no perimeter there or the perimeter no outline to that base.
		/// </summary>
		public unsafe double CalculatePerimeterArea(double chainage, int baseType)
		{
			foreach (IntPtr element in ElementsAt("CBasePerimeter", chainage))
			{
				List<IntPtr> outline = NativeRecord.Get<List<IntPtr>>((void*)element, "Outline" + baseType);
				if (outline == null || outline.Count < 3)
					return double.NaN;
				double area = 0;
				for (int i = 0; i < outline.Count; i++)
				{
					CBaseSectPoint* u = (CBaseSectPoint*)outline[i], v = (CBaseSectPoint*)outline[(i + 1) % outline.Count];
					area += Module1.kro(u, 0.0) * Module1.krm(v, 0.0) - Module1.kro(v, 0.0) * Module1.krm(u, 0.0);
				}
				return Math.Abs(area) / 2;
			}
			return double.NaN;
		}

		/// <summary>
		/// The perimeter whose chainage range holds the chainage; null when there is none.
		/// </summary>
		public unsafe IBasePerimeterWrapper GetPerimeter(double chainage)
		{
			foreach (IntPtr element in ElementsAt("CBasePerimeter", chainage))
			{
				BasePerimeter perimeter = new BasePerimeter();
				perimeter.NativeProfile = element;
				return perimeter;
			}
			return null;
		}

		/// <summary>
		/// Puts the perimeter itself on the line, which holds it from then on: 1 when added; 0 when
		/// checkOverlap is set and another perimeter of the line shares part of its range, or for a
		/// perimeter the line cannot hold.
		/// </summary>
		public unsafe int AddPerimeter(IBasePerimeterWrapper perimeter, bool checkOverlap)
		{
			BasePerimeter basePerimeter = perimeter as BasePerimeter;
			if (basePerimeter == null || (checkOverlap && IsElementOverlappingInRange("CBasePerimeter", null, basePerimeter.FromChainage, basePerimeter.ToChainage)))
				return 0;
			NativeMethods.CBaseRefLine_AttachElement(m_native, "CBasePerimeter", (void*)basePerimeter.NativeProfile);
			return 1;
		}

		/// <summary>
		/// Whether another perimeter of the line than the given one shares part of the chainage
		/// range (perimeters may meet end to end).
		/// </summary>
		public unsafe bool IsPerimeterOverlappingInRange(IBasePerimeterWrapper perimeter, double fromChainage, double toChainage)
		{
			BasePerimeter basePerimeter = perimeter as BasePerimeter;
			return IsElementOverlappingInRange("CBasePerimeter", basePerimeter == null ? null : (void*)basePerimeter.NativeProfile, fromChainage, toChainage);
		}

		/// <summary>
		/// The line's perimeter takes the values of the edited copy; false, with the reason, when the
		/// line does not hold the perimeter.
		/// </summary>
		public unsafe bool UpdatePerimeter(IBasePerimeterWrapper original, IBasePerimeterWrapper edited, ref string error)
		{
			BasePerimeter from = edited as BasePerimeter, to = original as BasePerimeter;
			return UpdateElement("CBasePerimeter", to == null ? null : (void*)to.NativeProfile, from == null ? null : (void*)from.NativeProfile, "perimeter", ref error);
		}

		/// <summary>
		/// Whether the perimeter's values can be kept on the line (1), else 0 with why, in the form
		/// the structure's messages are written in: a chainage range of some length within the
		/// line's, covered by inner tunnel profiles (a distance perimeter lies out from them), no
		/// other perimeter overlapping, a distance perimeter's distance not negative. A left/right
		/// perimeter over a range with a gap in the inner tunnel profiles gives 2 (the structure's
		/// tunnel construction message 0).
		/// </summary>
		public long ValidatePerimeterProperties(IBasePerimeterWrapper perimeter, ref string message)
		{
			double from = perimeter.FromChainage, to = perimeter.ToChainage;
			bool covered = InnerProfilesCover(from, to);
			if (to <= from)
				message = "The perimeter does not end after it starts./e";
			else if (GetToChainage() > GetFromChainage() && (from < GetFromChainage() || to > GetToChainage()))
				message = "The perimeter lies outside the reference line./e";
			else if (IsPerimeterOverlappingInRange(perimeter, from, to))
				message = "The perimeter overlaps another perimeter./e";
			else if (perimeter.PerimeterType == PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance && perimeter.Distance < 0)
				message = "The distance of the perimeter from the inner tunnel profile must not be negative./e";
			else if (!covered && perimeter.ProfileType == ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight)
				return 2;
			else if (!covered && perimeter.PerimeterType == PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance)
				message = "There is no inner tunnel profile over the whole perimeter./e";
			else
				return 1;
			return 0;
		}

		/// <summary>
		/// What kind of perimeter the inner tunnel profiles over the chainage range call for: 1 a
		/// left/right perimeter (a profile there rotates its sides each on its own), 2 an ordinary
		/// one; 0 when no inner tunnel profile lies in the range.
		/// </summary>
		public unsafe long InnerProfilePerimeterStatus(double fromChainage, double toChainage)
		{
			long status = 0;
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseInnerTunnelProfile"))
			{
				BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
				profile.NativeProfile = element;
				if (profile.FromChainage > toChainage || profile.ToChainage < fromChainage)
					continue;
				if (profile.ProfileType == ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_LEFTRIGHT)
					return 1;
				status = 2;
			}
			return status;
		}

		/// <summary>
		/// Whether the line's inner tunnel profiles together cover the chainage range without a gap.
		/// </summary>
		private unsafe bool InnerProfilesCover(double fromChainage, double toChainage)
		{
			List<BaseInnerTunnelProfile> profiles = new List<BaseInnerTunnelProfile>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseInnerTunnelProfile"))
				profiles.Add(new BaseInnerTunnelProfile { NativeProfile = element });
			double reached = fromChainage;
			foreach (BaseInnerTunnelProfile profile in profiles.OrderBy(profile => profile.FromChainage))
				if (profile.FromChainage <= reached)
					reached = Math.Max(reached, profile.ToChainage);
			return reached >= toChainage;
		}

		/// <summary>
		/// The chainage range the line's perimeters cover together (from the lowest start to the
		/// highest end); left as given when the line has no perimeter.
		/// </summary>
		public unsafe void GetTotalPerimetersRange(ref double fromChainage, ref double toChainage)
		{
			IntPtr[] perimeters = NativeMethods.CBaseRefLine_GetElements(m_native, "CBasePerimeter");
			for (int i = 0; i < perimeters.Length; i++)
			{
				double from = NativeRecord.Get<double>((void*)perimeters[i], "FromChainage"), to = NativeRecord.Get<double>((void*)perimeters[i], "ToChainage");
				fromChainage = i == 0 ? from : Math.Min(fromChainage, from);
				toChainage = i == 0 ? to : Math.Max(toChainage, to);
			}
		}

		/// <summary>
		/// Gives a line without a road model a placeholder road profile at its start (a level road
		/// surface with the points -1, 0 and 1).
		/// </summary>
		public unsafe void AddDummyRoadProfile()
		{
			NativeMethods.CBaseRefLine_AddDummyRoadProfile(m_native);
		}

		/// <summary>
		/// Lays the line on the road model (its sections become the line's road profiles, its
		/// chainages theirs); false when the road model file holds no section.
		/// </summary>
		public unsafe bool ReadRoadModel(string roadModel)
		{
			return NativeMethods.CBaseRefLine_ReadRoadModel(m_native, roadModel);
		}

		/// <summary>
		/// Adds to the list the numbers of the road surface points (as doubles, ascending) that every
		/// road profile governing the chainage range has: the profiles within the range and the last
		/// one before it.
		/// </summary>
		public unsafe void GetSurfaceNosBetween(double fromChainage, double toChainage, ArrayList surfaceNos)
		{
			List<IntPtr> governing = new List<IntPtr>();
			IntPtr before = IntPtr.Zero;
			foreach (IntPtr profile in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseRoadProfile"))
			{
				double chainage = NativeRecord.Get<double>((void*)profile, "Chainage");
				if (chainage >= fromChainage && chainage <= toChainage)
					governing.Add(profile);
				else if (chainage < fromChainage && (before == IntPtr.Zero || chainage > NativeRecord.Get<double>((void*)before, "Chainage")))
					before = profile;
			}
			if (before != IntPtr.Zero)
				governing.Add(before);

			SortedSet<double> common = null;
			foreach (IntPtr profile in governing)
			{
				SortedSet<double> numbers = new SortedSet<double>();
				foreach (IntPtr point in NativeRecord.Get<List<IntPtr>>((void*)profile, "RoadSurface") ?? new List<IntPtr>())
					numbers.Add(NativeRecord.Get<double>((void*)point, "No"));
				if (common == null)
					common = numbers;
				else
					common.IntersectWith(numbers);
			}
			if (common != null)
				foreach (double number in common)
					surfaceNos.Add(number);
		}

		#endregion Inner tunnel profiles and road surfaces

		#region Free space and designed bases

		/// <summary>
		/// Adds to the list the free space zones (BaseFreeSpace) whose chainage range holds the
		/// chainage; they stay the line's.
		/// </summary>
		public unsafe void GetFreeSpaces(double chainage, ArrayList freeSpaces)
		{
			foreach (IntPtr zone in ElementsAt("CBaseFreeSpace", chainage))
				freeSpaces.Add(new BaseFreeSpace((CBaseFreeSpace*)zone));
		}

		/// <summary>
		/// Puts the zone itself on the line, which holds it from then on; false for a wrapper
		/// without a zone.
		/// </summary>
		public unsafe bool AddFreeSpace(BaseFreeSpace freeSpace)
		{
			return freeSpace != null && AttachElement("CBaseFreeSpace", freeSpace.Native);
		}

		/// <summary>
		/// The line's zone takes the values of the edited copy; false, with the reason, when the
		/// line does not hold the zone.
		/// </summary>
		public unsafe bool UpdateFreeSpace(BaseFreeSpace original, BaseFreeSpace edited, ref string error)
		{
			return UpdateElement("CBaseFreeSpace", original == null ? null : original.Native, edited == null ? null : edited.Native, "free space zone", ref error);
		}

		/// <summary>
		/// Whether another zone of the line than the given one shares part of the chainage range
		/// (zones may meet end to end).
		/// </summary>
		public unsafe bool IsFreeSpaceOverlappingInRange(BaseFreeSpace freeSpace, double fromChainage, double toChainage)
		{
			return IsElementOverlappingInRange("CBaseFreeSpace", freeSpace == null ? null : freeSpace.Native, fromChainage, toChainage);
		}

		/// <summary>
		/// The designed base whose chainage range holds the chainage; null when there is none.
		/// </summary>
		public unsafe BaseDesignedBase GetDesignedBase(double chainage)
		{
			foreach (IntPtr designedBase in ElementsAt("CBaseDesignedBase", chainage))
				return new BaseDesignedBase((CBaseDesignedBase*)designedBase);
			return null;
		}

		/// <summary>
		/// Puts the designed base itself on the line, which holds it from then on; false for a
		/// wrapper without a base.
		/// </summary>
		public unsafe bool AddDesignedBase(BaseDesignedBase designedBase)
		{
			return designedBase != null && AttachElement("CBaseDesignedBase", designedBase.Native);
		}

		/// <summary>
		/// The line's designed base takes the values of the edited copy; false, with the reason,
		/// when the line does not hold the base.
		/// </summary>
		public unsafe bool UpdateDesignedBase(BaseDesignedBase original, BaseDesignedBase edited, ref string error)
		{
			return UpdateElement("CBaseDesignedBase", original == null ? null : original.Native, edited == null ? null : edited.Native, "designed base", ref error);
		}

		/// <summary>
		/// Whether another designed base of the line than the given one shares part of the chainage
		/// range (bases may meet end to end).
		/// </summary>
		public unsafe bool IsDesignedBaseOverlappingInRange(BaseDesignedBase designedBase, double fromChainage, double toChainage)
		{
			return IsElementOverlappingInRange("CBaseDesignedBase", designedBase == null ? null : designedBase.Native, fromChainage, toChainage);
		}

		/// <summary>
		/// Whether the designed base's values can be kept on the line: a name, a chainage range of
		/// some length within the line's, no other base overlapping; else why not, in the form the
		/// structure's messages are written in.
		/// </summary>
		public bool ValidateDesignedBaseProperties(BaseDesignedBase designedBase, ref string message)
		{
			double from = designedBase.GetFromChainage(), to = designedBase.GetToChainage();
			if (designedBase.GetName().Length == 0)
				message = "The designed base has no name./e";
			else if (to <= from)
				message = "The designed base does not end after it starts./e";
			else if (GetToChainage() > GetFromChainage() && (from < GetFromChainage() || to > GetToChainage()))
				message = "The designed base lies outside the reference line./e";
			else if (IsDesignedBaseOverlappingInRange(designedBase, from, to))
				message = "The designed base overlaps another designed base./e";
			else
				return true;
			return false;
		}

		/// <summary>
		/// The native line as a handle (for a wrapper of the same line, RefLine(IntPtr)).
		/// </summary>
		public unsafe IntPtr BaseNativeIP
		{
			get { return (IntPtr)m_native; }
		}

		/// <summary>
		/// The line's elements of the kind whose chainage range holds the chainage.
		/// </summary>
		private unsafe List<IntPtr> ElementsAt(string kind, double chainage)
		{
			List<IntPtr> found = new List<IntPtr>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
				if (NativeRecord.Get<double>((void*)element, "FromChainage") <= chainage && chainage <= NativeRecord.Get<double>((void*)element, "ToChainage"))
					found.Add(element);
			return found;
		}

		private unsafe bool AttachElement(string kind, void* element)
		{
			if (element == null)
				return false;
			NativeMethods.CBaseRefLine_AttachElement(m_native, kind, element);
			return true;
		}

		private unsafe bool UpdateElement(string kind, void* original, void* edited, string what, ref string error)
		{
			if (original == null || edited == null || Array.IndexOf(NativeMethods.CBaseRefLine_GetElements(m_native, kind), (IntPtr)original) < 0)
			{
				error = "The " + what + " is not on reference line " + GetRefLineNo() + ".";
				return false;
			}
			NativeRecord.CopyValues(edited, original);
			return true;
		}

		private unsafe bool IsElementOverlappingInRange(string kind, void* except, double fromChainage, double toChainage)
		{
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
				if ((void*)element != except && NativeRecord.Get<double>((void*)element, "FromChainage") < toChainage && fromChainage < NativeRecord.Get<double>((void*)element, "ToChainage"))
					return true;
			return false;
		}

		#endregion Free space and designed bases

		#region Reference line editor

		/// <summary>
		/// The kinds of element the reference line editor lists, in the order it fetches them.
		/// </summary>
		private static readonly string[] C_EDITORKINDS = { "CBaseInnerTunnelProfile", "CBasePerimeter", "CBasePavement", "CBaseFreeSpace", "CBaseDesignedBase", "CBaseBoltGroup" };

		/// <summary>
		/// The line's elements of the given kinds (native class names) as the reference line editor
		/// shows them, each numbered on the line. Kinds held in groups (niches, cross connections)
		/// have no editor element in this structure, so only the line's own elements are listed
		/// whatever the depth.
		/// </summary>
		public unsafe List<IRefLineEditorObject> GetAllElements(ArrayList implementationNames, int depth)
		{
			NumberEditorElements();
			List<IRefLineEditorObject> elements = new List<IRefLineEditorObject>();
			foreach (string kind in implementationNames)
				if (Array.IndexOf(C_EDITORKINDS, kind) >= 0)
					foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
						elements.Add(EditorObject(kind, element));
			return elements;
		}

		/// <summary>
		/// The stretches of road surface along the line: each road profile governs from its chainage
		/// to the next profile's (the last one to the line's end), numbered from 1 along the line.
		/// </summary>
		public unsafe List<IRefLineEditorObject> GetAllSurfaces()
		{
			List<double> chainages = NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseRoadProfile")
				.Select(profile => NativeRecord.Get<double>((void*)profile, "Chainage")).OrderBy(chainage => chainage).ToList();
			List<IRefLineEditorObject> surfaces = new List<IRefLineEditorObject>();
			for (int i = 0; i < chainages.Count; i++)
				surfaces.Add(new RefLineSurface(i + 1, chainages[i], i + 1 < chainages.Count ? chainages[i + 1] : Math.Max(chainages[i], GetToChainage())));
			return surfaces;
		}

		/// <summary>
		/// Puts on the line a copy of its element numbered id, under the name and over the chainage
		/// range, and returns the copy's number; 0 when the line holds no such element.
		/// </summary>
		public unsafe long CreateNewElementBasedOnID(string name, double fromChainage, double toChainage, int id)
		{
			string kind;
			IntPtr source = FindEditorElement(id, out kind);
			if (source == IntPtr.Zero)
				return 0;
			byte* copy = NativeMethods.CBaseRefLine_AddElement(m_native, kind, (byte*)source);
			NativeRecord.Set(copy, "Name", name);
			NativeRecord.Set(copy, "FromChainage", fromChainage);
			NativeRecord.Set(copy, "ToChainage", toChainage);
			NativeRecord.Set(copy, "ID", 0);
			NumberEditorElements();
			return NativeRecord.Get<int>(copy, "ID");
		}

		/// <summary>
		/// Takes the line's element numbered id off the line; false when the line holds none.
		/// </summary>
		public unsafe bool RemoveElementByID(long id)
		{
			string kind;
			IntPtr element = FindEditorElement(id, out kind);
			return element != IntPtr.Zero && NativeMethods.CBaseRefLine_RemoveElement(m_native, kind, (void*)element);
		}

		private unsafe IntPtr FindEditorElement(long id, out string kind)
		{
			NumberEditorElements();
			foreach (string editorKind in C_EDITORKINDS)
				foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, editorKind))
					if (NativeRecord.Get<int>((void*)element, "ID") == id)
					{
						kind = editorKind;
						return element;
					}
			kind = null;
			return IntPtr.Zero;
		}

		/// <summary>
		/// Gives every editor element of the line without a number the next one after the highest.
		/// </summary>
		private unsafe void NumberEditorElements()
		{
			int last = 0;
			foreach (string kind in C_EDITORKINDS)
				foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
					last = Math.Max(last, NativeRecord.Get<int>((void*)element, "ID"));
			foreach (string kind in C_EDITORKINDS)
				foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
					if (NativeRecord.Get<int>((void*)element, "ID") == 0)
						NativeRecord.Set((void*)element, "ID", ++last);
		}

		private unsafe IRefLineEditorObject EditorObject(string kind, IntPtr element)
		{
			switch (kind)
			{
				case "CBaseInnerTunnelProfile":
					BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
					profile.NativeProfile = element;
					return profile;
				case "CBasePerimeter":
					BasePerimeter perimeter = new BasePerimeter();
					perimeter.NativeProfile = element;
					return perimeter;
				case "CBasePavement":
					return new BasePavement((CBasePavement*)element);
				case "CBaseFreeSpace":
					return new BaseFreeSpace((CBaseFreeSpace*)element);
				case "CBaseDesignedBase":
					return new BaseDesignedBase((CBaseDesignedBase*)element);
				default:
					return new BaseBoltGroup((CBaseBoltGroup*)element);
			}
		}

		#endregion Reference line editor

		#region Niches and cross connections

		/// <summary>
		/// Whether the line is laid out for a railway (its tunnel rotates about the track, not the
		/// road surface); a road line unless the road model says so.
		/// </summary>
		public unsafe bool IsRailRoad
		{
			get { return NativeRecord.Get<bool>(m_native, "IsRailRoad"); }
		}

		/// <summary>
		/// Adds to the list the niche groups (NicheGroup) whose chainage range holds the chainage;
		/// they stay the line's.
		/// </summary>
		public unsafe void GetNicheGroups(double chainage, ArrayList nicheGroups)
		{
			foreach (IntPtr group in ElementsAt("CNicheGroup", chainage))
				nicheGroups.Add(new NicheGroup((CNicheGroup*)group));
		}

		/// <summary>
		/// Adds to the list all the line's niche groups (NicheGroup), in the order added; they stay
		/// the line's.
		/// </summary>
		public unsafe void GetAllNicheGroups(ArrayList nicheGroups)
		{
			foreach (IntPtr group in NativeMethods.CBaseRefLine_GetElements(m_native, "CNicheGroup"))
				nicheGroups.Add(new NicheGroup((CNicheGroup*)group));
		}

		/// <summary>
		/// The line's niche group with the number; null when there is none.
		/// </summary>
		public unsafe NicheGroup GetNicheGroupByID(int id)
		{
			foreach (IntPtr group in NativeMethods.CBaseRefLine_GetElements(m_native, "CNicheGroup"))
				if (NativeRecord.Get<int>((void*)group, "ID") == id)
					return new NicheGroup((CNicheGroup*)group);
			return null;
		}

		/// <summary>
		/// Puts the group itself on the line, which holds it from then on; a group without a number
		/// gets the next free one. False for a wrapper without a group.
		/// </summary>
		public unsafe bool AddNicheGroup(NicheGroup nicheGroup)
		{
			if (nicheGroup == null || nicheGroup.Native == null)
				return false;
			if (nicheGroup.GetID() == 0)
			{
				int last = 0;
				foreach (IntPtr group in NativeMethods.CBaseRefLine_GetElements(m_native, "CNicheGroup"))
					last = Math.Max(last, NativeRecord.Get<int>((void*)group, "ID"));
				nicheGroup.SetID(last + 1);
			}
			return AttachElement("CNicheGroup", nicheGroup.Native);
		}

		/// <summary>
		/// The line's niche group takes the values and niches of the edited copy; false, with the
		/// reason, when the line does not hold the group.
		/// </summary>
		public unsafe bool UpdateNicheGroup(NicheGroup original, NicheGroup edited, ref string error)
		{
			return UpdateElement("CNicheGroup", original == null ? null : original.Native, edited == null ? null : edited.Native, "niche group", ref error);
		}

		/// <summary>
		/// Adds to the list the cross connection groups (CrossConnectionGroup) whose chainage range
		/// holds the chainage; they stay the line's.
		/// </summary>
		public unsafe void GetCrossConnectionGroups(double chainage, ArrayList crossConnectionGroups)
		{
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CCrossConnectionGroup"))
			{
				CrossConnectionGroup group = new CrossConnectionGroup((CCrossConnectionGroup*)element, false);
				if (group.FromChainage <= chainage && chainage <= group.ToChainage)
					crossConnectionGroups.Add(group);
			}
		}

		/// <summary>
		/// Adds to the list all the line's cross connection groups (CrossConnectionGroup), in the
		/// order added; they stay the line's.
		/// </summary>
		public unsafe void GetAllCrossConnectionGroups(ArrayList crossConnectionGroups)
		{
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CCrossConnectionGroup"))
				crossConnectionGroups.Add(new CrossConnectionGroup((CCrossConnectionGroup*)element, false));
		}

		/// <summary>
		/// Puts the group itself on the line, which holds it from then on; false for a wrapper
		/// without a group.
		/// </summary>
		public unsafe bool AddCrossConnectionGroup(CrossConnectionGroup crossConnectionGroup)
		{
			return crossConnectionGroup != null && AttachElement("CCrossConnectionGroup", crossConnectionGroup.GetNative());
		}

		/// <summary>
		/// The line's cross connection group takes the values and connections of the edited copy;
		/// false, with the reason, when the line does not hold the group.
		/// </summary>
		public unsafe bool UpdateCrossConnectionGroup(CrossConnectionGroup original, CrossConnectionGroup edited, ref string error)
		{
			return UpdateElement("CCrossConnectionGroup", original == null ? null : original.GetNative(), edited == null ? null : edited.GetNative(), "cross connection group", ref error);
		}

		/// <summary>
		/// Takes over the task features of the elements removed from the copy of this line (which
		/// the model is to delete when the line is saved); the copy keeps none.
		/// </summary>
		public unsafe void TransferDeletionPlaceHolders(RefLine copy)
		{
			List<string> removed = NativeMethods.CBaseRefLine_DeletedFeatureIDs(copy.m_native);
			List<string> own = NativeMethods.CBaseRefLine_DeletedFeatureIDs(m_native);
			foreach (string featureId in removed)
				if (!own.Contains(featureId))
					own.Add(featureId);
			removed.Clear();
		}

		#endregion Niches and cross connections

		#region Bolt groups

		/// <summary>
		/// Adds to the list the bolt groups (BaseBoltGroup) whose chainage range holds the chainage;
		/// they stay the line's.
		/// </summary>
		public unsafe void GetBoltGroups(double chainage, ArrayList boltGroups)
		{
			foreach (IntPtr group in ElementsAt("CBaseBoltGroup", chainage))
				boltGroups.Add(new BaseBoltGroup((CBaseBoltGroup*)group));
		}

		/// <summary>
		/// Puts the group itself on the line, which holds it from then on; false for a wrapper
		/// without a group or when another group of the line overlaps its chainage range.
		/// </summary>
		public unsafe bool AddBoltGroup(BaseBoltGroup boltGroup)
		{
			if (boltGroup == null || IsBoltGroupOverlappingInRange(boltGroup, boltGroup.GetFromChainage(), boltGroup.GetToChainage()))
				return false;
			return AttachElement("CBaseBoltGroup", boltGroup.Native);
		}

		/// <summary>
		/// The line's bolt group takes the values and bolts of the edited copy; false, with the
		/// reason, when the line does not hold the group.
		/// </summary>
		public unsafe bool UpdateBoltGroup(BaseBoltGroup original, BaseBoltGroup edited, ref string error)
		{
			return UpdateElement("CBaseBoltGroup", original == null ? null : original.Native, edited == null ? null : edited.Native, "bolt group", ref error);
		}

		/// <summary>
		/// Whether another bolt group of the line than the given one shares part of the chainage
		/// range (groups may meet end to end).
		/// </summary>
		public unsafe bool IsBoltGroupOverlappingInRange(BaseBoltGroup boltGroup, double fromChainage, double toChainage)
		{
			return IsElementOverlappingInRange("CBaseBoltGroup", boltGroup == null ? null : boltGroup.Native, fromChainage, toChainage);
		}

		/// <summary>
		/// Whether no bolt group of the line has the number; also gives the first free number and
		/// the highest number in use (0 when there is no group).
		/// </summary>
		public unsafe bool IsAvailableBoltGroupNo(int groupNo, int* firstAvailable, int* highest)
		{
			List<int> numbers = BoltGroupNumbers();
			*firstAvailable = FindFirstAvailableBoltGroupNo();
			*highest = numbers.Count == 0 ? 0 : numbers.Max();
			return !numbers.Contains(groupNo);
		}

		/// <summary>
		/// The lowest positive number no bolt group of the line has.
		/// </summary>
		public int FindFirstAvailableBoltGroupNo()
		{
			List<int> numbers = BoltGroupNumbers();
			int groupNo = 1;
			while (numbers.Contains(groupNo))
				groupNo++;
			return groupNo;
		}

		/// <summary>
		/// Whether the bolt group's values can be kept on the line: a chainage range that does not
		/// end before it starts, within the line's, a positive number (whether another group has it
		/// is asked by IsAvailableBoltGroupNo), no negative distance of a bolt end; else why not, in the form the structure's messages are
		/// written in.
		/// </summary>
		public unsafe bool ValidateBoltGroupProperties(BaseBoltGroup boltGroup, ref string message)
		{
			double from = boltGroup.GetFromChainage(), to = boltGroup.GetToChainage();
			int groupNo = (int)boltGroup.GetGroupNo();
			if (to < from)
				message = "The bolt group ends before it starts./e";
			else if (GetToChainage() > GetFromChainage() && (from < GetFromChainage() || to > GetToChainage()))
				message = "The bolt group lies outside the reference line./e";
			else if (groupNo <= 0)
				message = "The bolt group number must be positive./e";
			else if (boltGroup.GetRockEndDistanceFromReferenceSurface() < 0 || boltGroup.GetFreeEndDistanceFromReferenceSurface() < 0)
				message = "The distance of a bolt end from its reference surface must not be negative./e";
			else
				return true;
			return false;
		}

		/// <summary>
		/// Whether the bolts point out into the rock: the rock end lies on a reference surface
		/// farther out than the free end's (inner profile, as built, perimeter, in that order
		/// outwards), or on the same surface farther from it. The stand-in knows the order of the
		/// surfaces, not the distances between them; a bolt end measured from the road surface is
		/// not compared.
		/// </summary>
		public bool CheckBoltDirection(BaseBoltGroup boltGroup)
		{
			int rock = SurfaceOrder(boltGroup.GetBoltRockEndReferenceSurface()), free = SurfaceOrder(boltGroup.GetBoltFreeEndReferenceSurface());
			if (rock < 0 || free < 0)
				return true;
			return rock > free || rock == free && boltGroup.GetRockEndDistanceFromReferenceSurface() > boltGroup.GetFreeEndDistanceFromReferenceSurface();
		}

		/// <summary>
		/// Makes the inner tunnel profile the reference surface of the bolt end (0 the rock end, 1
		/// the free end) of the group with the number; false when there is no profile or the group
		/// does not have the number.
		/// </summary>
		public bool SetBoltGroupReferenceSurfacePolyLine(int boltEnd, int groupNo, BaseBoltGroup boltGroup, IBaseInnerTunnelProfileWrapper profile)
		{
			return profile != null && SetBoltGroupReferenceSurface(boltEnd, groupNo, boltGroup, "CBaseInnerTunnelProfile", profile.FromChainage);
		}

		/// <summary>
		/// Makes the perimeter the reference surface of the bolt end (0 the rock end, 1 the free
		/// end) of the group with the number; false when there is no perimeter or the group does
		/// not have the number.
		/// </summary>
		public bool SetBoltGroupReferenceSurfacePolyLine(int boltEnd, int groupNo, BaseBoltGroup boltGroup, IBasePerimeterWrapper perimeter)
		{
			return perimeter != null && SetBoltGroupReferenceSurface(boltEnd, groupNo, boltGroup, "CBasePerimeter", perimeter.FromChainage);
		}

		/// <summary>
		/// The group keeps which of the line's profiles (kind and start) its bolt end is measured from.
		/// </summary>
		private unsafe bool SetBoltGroupReferenceSurface(int boltEnd, int groupNo, BaseBoltGroup boltGroup, string kind, double fromChainage)
		{
			if (boltGroup == null || (int)boltGroup.GetGroupNo() != groupNo)
				return false;
			string end = boltEnd == 0 ? "RockEnd" : "FreeEnd";
			NativeRecord.Set(boltGroup.Native, end + "ReferenceProfile", kind);
			NativeRecord.Set(boltGroup.Native, end + "ReferenceProfileChainage", fromChainage);
			return true;
		}

		private static int SurfaceOrder(BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e surface)
		{
			switch (surface)
			{
				case BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.BOLTEND_REFERENCE_SURFACE_INNER:
				case BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_SPECIFIED_DIST_FROM_INNERTUNLPROF:
					return 0;
				case BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.BOLTEND_REFERENCE_SURFACE_AS_BUILT_PERIMETER:
					return 1;
				case BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.BOLTEND_REFERENCE_SURFACE_PERIMETER:
					return 2;
				default:
					return -1;
			}
		}

		/// <summary>
		/// The numbers of the line's bolt groups.
		/// </summary>
		private unsafe List<int> BoltGroupNumbers()
		{
			List<int> numbers = new List<int>();
			foreach (IntPtr group in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseBoltGroup"))
				numbers.Add((int)NativeMethods.BBG_GetGroupNo((CBaseBoltGroup*)group));
			return numbers;
		}

		#endregion Bolt groups

		#region Pavements

		/// <summary>
		/// The pavement on the side (left or right) whose chainage range holds the chainage; null
		/// when there is none.
		/// </summary>
		public unsafe BasePavement GetPavement(double chainage, bool left)
		{
			foreach (IntPtr pavement in ElementsAt("CBasePavement", chainage))
				if (NativeRecord.Get<bool>((void*)pavement, "Left") == left)
					return new BasePavement((CBasePavement*)pavement);
			return null;
		}

		/// <summary>
		/// Whether another pavement of the line on the same side than the given one shares part of
		/// the chainage range (pavements may meet end to end).
		/// </summary>
		public unsafe bool IsPavementOverlappingInRange(BasePavement pavement, double fromChainage, double toChainage)
		{
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBasePavement"))
				if ((CBasePavement*)element != pavement.Native && NativeRecord.Get<bool>((void*)element, "Left") == pavement.IsLeft()
					&& NativeRecord.Get<double>((void*)element, "FromChainage") < toChainage && fromChainage < NativeRecord.Get<double>((void*)element, "ToChainage"))
					return true;
			return false;
		}

		/// <summary>
		/// Puts the pavement itself on the line, which holds it from then on; false for a wrapper
		/// without a pavement or when another pavement on its side overlaps its range.
		/// </summary>
		public unsafe bool AddPavement(BasePavement pavement)
		{
			if (pavement == null || pavement.Native == null || IsPavementOverlappingInRange(pavement, pavement.GetFromChainage(), pavement.GetToChainage()))
				return false;
			pavement.DoNotFreeUnmanagedResources();
			return AttachElement("CBasePavement", pavement.Native);
		}

		/// <summary>
		/// The line's pavement takes the values of the edited copy; false, with the reason, when the
		/// line does not hold the pavement.
		/// </summary>
		public unsafe bool UpdatePavement(BasePavement original, BasePavement edited, ref string error)
		{
			return UpdateElement("CBasePavement", original == null ? null : original.Native, edited == null ? null : edited.Native, "pavement", ref error);
		}

		/// <summary>
		/// Whether the pavement's values can be kept on the line: a chainage range of some length
		/// within the line's, no other pavement on its side overlapping, no negative thickness or
		/// curb stone width; else why not, in the form the structure's messages are written in.
		/// </summary>
		public bool ValidatePavementProperties(BasePavement pavement, ref string message)
		{
			double from = pavement.GetFromChainage(), to = pavement.GetToChainage();
			if (to <= from)
				message = "The pavement does not end after it starts./e";
			else if (GetToChainage() > GetFromChainage() && (from < GetFromChainage() || to > GetToChainage()))
				message = "The pavement lies outside the reference line./e";
			else if (IsPavementOverlappingInRange(pavement, from, to))
				message = "The pavement overlaps another pavement on its side./e";
			else if (pavement.GetPavementSurfaceThickness() < 0 || pavement.GetCurbstoneWidth() < 0)
				message = "The pavement's surface thickness and curb stone width must not be negative./e";
			else
				return true;
			return false;
		}

		#endregion Pavements

		/// <summary>
		/// Takes off the line, and frees, every element of the native kind (e.g. "CBaseFreeSpace");
		/// every caller passes false for the second argument.
		/// </summary>
		public unsafe void RemoveAllElementsOfType(string kind, bool flag)
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, kind);
		}

		#region Rock support

		public unsafe List<BaseShotCrete> GetShotCretes()
		{
			List<BaseShotCrete> result = new List<BaseShotCrete>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseShotCrete"))
				result.Add(new BaseShotCrete((CBaseShotCrete*)element, false));
			return result;
		}

		public unsafe void AddShotCrete(BaseShotCrete shotCrete)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CBaseShotCrete", shotCrete.GetNative());
		}

		public unsafe void RemoveAllShotCretes()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CBaseShotCrete");
		}

		public unsafe List<BaseSprayedRibs> GetSprayedRibs()
		{
			List<BaseSprayedRibs> result = new List<BaseSprayedRibs>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseSprayedRibs"))
				result.Add(new BaseSprayedRibs((CBaseSprayedRibs*)element, false));
			return result;
		}

		public unsafe void AddSprayedRibs(BaseSprayedRibs sprayedRibs)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CBaseSprayedRibs", sprayedRibs.GetNative());
		}

		public unsafe void RemoveAllSprayedRibs()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CBaseSprayedRibs");
		}

		public unsafe List<BaseSteelStrap> GetSteelStraps()
		{
			List<BaseSteelStrap> result = new List<BaseSteelStrap>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseSteelStrap"))
				result.Add(new BaseSteelStrap((CBaseSteelStrap*)element, false));
			return result;
		}

		public unsafe void AddSteelStrap(BaseSteelStrap steelStrap)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CBaseSteelStrap", steelStrap.GetNative());
		}

		public unsafe void RemoveAllSteelStraps()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CBaseSteelStrap");
		}

		public unsafe List<BaseWireMesh> GetWireMeshes()
		{
			List<BaseWireMesh> result = new List<BaseWireMesh>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseWireMesh"))
				result.Add(new BaseWireMesh((CBaseWireMesh*)element, false));
			return result;
		}

		public unsafe void AddWireMesh(BaseWireMesh wireMesh)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CBaseWireMesh", wireMesh.GetNative());
		}

		public unsafe void RemoveAllWireMeshes()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CBaseWireMesh");
		}

		public unsafe List<BaseCastedConcreteLining> GetCastedConcreteLinings()
		{
			List<BaseCastedConcreteLining> result = new List<BaseCastedConcreteLining>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseCastedConcreteLining"))
				result.Add(new BaseCastedConcreteLining((CBaseCastedConcreteLining*)element, false));
			return result;
		}

		public unsafe void AddCastedConcreteLining(BaseCastedConcreteLining lining)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CBaseCastedConcreteLining", lining.GetNative());
		}

		public unsafe void RemoveAllCastedConcreteLinings()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CBaseCastedConcreteLining");
		}

		public unsafe List<BaseInjection> GetInjections()
		{
			List<BaseInjection> result = new List<BaseInjection>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseInjection"))
				result.Add(new BaseInjection((CBaseInjection*)element, false));
			return result;
		}

		public unsafe void AddInjection(BaseInjection injection)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CBaseInjection", injection.GetNative());
		}

		public unsafe void RemoveAllInjections()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CBaseInjection");
		}

		public unsafe void AddRockSupportBoltGroup(RockSupportBoltGroup boltGroup)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CRockSupportBoltGroup", boltGroup.GetNative());
		}

		public unsafe void RemoveAllRockSupportBoltGroups()
		{
			NativeMethods.CBaseRefLine_RemoveAllElements(m_native, "CRockSupportBoltGroup");
		}

		/// <summary>
		/// The bolt groups put in at the face (spiling bolts aside).
		/// </summary>
		public List<RockSupportBoltGroup> GetRockSupportBoltAtFaceGroups()
		{
			return GetRockSupportBoltGroups(group => group.GetDirectionCode() != BoltDirection.Point && group.GetConstructionLocation() == ConstructionLocation.Face);
		}

		/// <summary>
		/// The bolt groups put in behind the face (spiling bolts aside).
		/// </summary>
		public List<RockSupportBoltGroup> GetRockSupportBoltBehindFaceGroups()
		{
			return GetRockSupportBoltGroups(group => group.GetDirectionCode() != BoltDirection.Point && group.GetConstructionLocation() == ConstructionLocation.InsideTunnel);
		}

		/// <summary>
		/// The spiling bolt groups (each put in at one chainage).
		/// </summary>
		public List<RockSupportBoltGroup> GetRockSupportSpilingBoltGroups()
		{
			return GetRockSupportBoltGroups(group => group.GetDirectionCode() == BoltDirection.Point);
		}

		private unsafe List<RockSupportBoltGroup> GetRockSupportBoltGroups(Predicate<RockSupportBoltGroup> select)
		{
			List<RockSupportBoltGroup> result = new List<RockSupportBoltGroup>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CRockSupportBoltGroup"))
			{
				RockSupportBoltGroup group = new RockSupportBoltGroup((CRockSupportBoltGroup*)element, false);
				if (select(group))
					result.Add(group);
			}
			return result;
		}

		/// <summary>
		/// Every rock support element on the line (bolt groups, shotcrete, sprayed ribs, steel
		/// straps, wire mesh, cast lining, injection); with bSelected only those selected on the
		/// plan drawing.
		/// </summary>
		public List<BaseSupportWrapper> GetAllRockSupport(bool bSelected)
		{
			List<BaseSupportWrapper> all = new List<BaseSupportWrapper>();
			all.AddRange(GetRockSupportBoltGroups(group => true));
			all.AddRange(GetShotCretes());
			all.AddRange(GetSprayedRibs());
			all.AddRange(GetSteelStraps());
			all.AddRange(GetWireMeshes());
			all.AddRange(GetCastedConcreteLinings());
			all.AddRange(GetInjections());
			return bSelected ? all.FindAll(element => element.IsSelected()) : all;
		}

		/// <summary>
		/// Takes off the line every rock support element that carries the given task feature id.
		/// </summary>
		public unsafe void RemoveRockSupportElementByFeatureID(string featureId)
		{
			string[] kinds = { "CRockSupportBoltGroup", "CBaseShotCrete", "CBaseSprayedRibs", "CBaseSteelStrap", "CBaseWireMesh", "CBaseCastedConcreteLining", "CBaseInjection" };
			foreach (string kind in kinds)
				foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
					if (((CBasePlanDrawingElement*)element)->GetDCMFeatureID() == featureId)
						NativeMethods.CBaseRefLine_RemoveElement(m_native, kind, (void*)element);
		}

		#endregion Rock support

		#region Geology and documentation

		/// <summary>
		/// The line's elements of one native kind (kept by the line); with bSelected only those
		/// selected on the plan drawing.
		/// </summary>
		private unsafe List<T> GetPlanDrawingElements<T>(string kind, Func<IntPtr, T> wrap, bool bSelected) where T : BaseSupportWrapper
		{
			List<T> result = new List<T>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, kind))
			{
				T item = wrap(element);
				if (!bSelected || item.IsSelected())
					result.Add(item);
			}
			return result;
		}

		public unsafe List<GeologyRegistration> GetAllGeology(bool bSelected)
		{
			return GetPlanDrawingElements("CGeologyRegistration", element => new GeologyRegistration((CGeologyRegistration*)element, false), bSelected);
		}

		public unsafe List<QInterval> GetAllQIntervals(bool bSelected)
		{
			return GetPlanDrawingElements("CQInterval", element => new QInterval((CQInterval*)element, false), bSelected);
		}

		/// <summary>
		/// The line's Q intervals that share part of the chainage range (or lie within it).
		/// </summary>
		public List<QInterval> GetAllQValueIntervals(double fromChainage, double toChainage)
		{
			return GetAllQIntervals(false).FindAll(q => q.GetFromChainage() <= toChainage && fromChainage <= q.GetToChainage());
		}

		/// <summary>
		/// The name of the active model the line's task is in (its folder's name); "" without one.
		/// </summary>
		public string GetDCMModelName()
		{
			string model = Module1.GetCurrentModelPath();
			return model == "" ? "" : System.IO.Path.GetFileName(model.TrimEnd(System.IO.Path.DirectorySeparatorChar, '/', '\\'));
		}

		public unsafe List<BaseSupportWrapper> GetAllDocuments(bool bSelected)
		{
			return GetPlanDrawingElements<BaseSupportWrapper>("CDocumentRegistration", element => new DocumentRegistration((CDocumentRegistration*)element, false), bSelected);
		}

		/// <summary>
		/// The leakage points, areas and intervals on the line.
		/// </summary>
		public unsafe List<BaseSupportWrapper> GetAllLeakage(bool bSelected)
		{
			List<BaseSupportWrapper> all = GetPlanDrawingElements<BaseSupportWrapper>("CLeakagePoint", element => new LeakagePoint((CLeakagePoint*)element, false), bSelected);
			all.AddRange(GetPlanDrawingElements<BaseSupportWrapper>("CLeakageArea", element => new LeakageArea((CLeakageArea*)element, false), bSelected));
			all.AddRange(GetPlanDrawingElements<BaseSupportWrapper>("CLeakageInterval", element => new LeakageInterval((CLeakageInterval*)element, false), bSelected));
			return all;
		}

		public unsafe List<BaseSupportWrapper> GetAllWaterFrostInterval(bool bSelected)
		{
			return GetPlanDrawingElements<BaseSupportWrapper>("CWaterFrostInterval", element => new WaterFrostInterval((CWaterFrostInterval*)element, false), bSelected);
		}

		public unsafe List<BaseSupportWrapper> GetAllBackgroundImages(bool bSelected)
		{
			return GetPlanDrawingElements<BaseSupportWrapper>("CBackgroundImage", element => new BackgroundImage((CBackgroundImage*)element, false), bSelected);
		}

		#endregion Geology and documentation

		#region Plan drawing editing

		/// <summary>
		/// Selects at a plan drawing point (angle, chainage): mode 0 the nearest item within half
		/// the width alone, 1 adds or takes it away, 2 clears the selection, 3 as 0.
		/// </summary>
		public unsafe void PlanDrawingSelection(IntPtr hWnd, BaseDrawAtt drawAtt, double x, double y, double width, int mode)
		{
			NativeMethods.CBaseRefLine_PlanDrawingSelection(m_native, x, y, width, mode);
		}

		public unsafe void PlanDrawingRectangleSelection(double x1, double y1, double x2, double y2)
		{
			NativeMethods.CBaseRefLine_PlanDrawingRectangleSelection(m_native, x1, y1, x2, y2);
		}

		/// <summary>
		/// How many items of the kinds in the mask are selected: 2 rock support, 4 geology, 8 Q
		/// intervals, 16 documents, 32 blast symbols, 64 leakage, 128 background images, 256 water
		/// and frost intervals.
		/// </summary>
		public unsafe int PlanDrawingNumberOfSelectedItems(int mask)
		{
			return NativeMethods.CBaseRefLine_PlanDrawingNumberOfSelectedItems(m_native, mask);
		}

		/// <summary>
		/// The selected items of the kinds in the mask (as PlanDrawingNumberOfSelectedItems counts
		/// them; blast symbols are rounds, not among them).
		/// </summary>
		public List<BaseSupportWrapper> GetAllPlanDrawingElements(int mask)
		{
			List<BaseSupportWrapper> selected = new List<BaseSupportWrapper>();
			if ((mask & NativeMethods.PlanRockSupport) != 0)
				selected.AddRange(GetAllRockSupport(true));
			if ((mask & NativeMethods.PlanGeology) != 0)
				selected.AddRange(GetAllGeology(true));
			if ((mask & NativeMethods.PlanQIntervals) != 0)
				selected.AddRange(GetAllQIntervals(true));
			if ((mask & NativeMethods.PlanDocuments) != 0)
				selected.AddRange(GetAllDocuments(true));
			if ((mask & NativeMethods.PlanLeakage) != 0)
				selected.AddRange(GetAllLeakage(true));
			if ((mask & NativeMethods.PlanBackgroundImages) != 0)
				selected.AddRange(GetAllBackgroundImages(true));
			if ((mask & NativeMethods.PlanWaterFrost) != 0)
				selected.AddRange(GetAllWaterFrostInterval(true));
			return selected;
		}

		public unsafe GeologyEntity PlanDrawingSelectedItemType()
		{
			return (GeologyEntity)NativeMethods.CBaseRefLine_PlanDrawingSelectedItemType(m_native);
		}

		/// <summary>
		/// 1 when the one selected item has points the canvas can edit, else 0.
		/// </summary>
		public unsafe int PlanDrawingCanEditGeometry()
		{
			return NativeMethods.CBaseRefLine_PlanDrawingCanEditGeometry(m_native);
		}

		/// <summary>
		/// Shows the round on the plan drawing as a blast symbol under the number, over the
		/// chainages, blasted ascending or not (the symbol of a round of that number changed).
		/// </summary>
		public unsafe void SetBlastSymbol(Round round, string roundNumber, double fromChainage, double toChainage, bool ascending)
		{
			NativeMethods.CBaseRefLine_SetBlastSymbol(m_native, round == null ? null : round.GetNative(), roundNumber, fromChainage, toChainage, ascending);
		}

		public unsafe void RemoveBlastSymbol(string roundNumber)
		{
			NativeMethods.CBaseRefLine_RemoveBlastSymbol(m_native, roundNumber);
		}

		/// <summary>
		/// The round numbers of the selected blast symbols.
		/// </summary>
		public unsafe List<string> PlanDrawingSelectedBlastNumbers()
		{
			return NativeMethods.CBaseRefLine_PlanDrawingSelectedBlastNumbers(m_native);
		}

		/// <summary>
		/// The round numbers of the tube's rounds the line has been told of (NotifyTubeRoundInsert).
		/// </summary>
		private unsafe List<string> TubeRoundNumbers
		{
			get
			{
				List<string> numbers = NativeRecord.Get<List<string>>(m_native, "TubeRoundNumbers");
				if (numbers == null)
					NativeRecord.Set(m_native, "TubeRoundNumbers", numbers = new List<string>());
				return numbers;
			}
		}

		/// <summary>
		/// A round of the number is put in the tube's shift log (or renumbered to it).
		/// </summary>
		public void NotifyTubeRoundInsert(string number)
		{
			TubeRoundNumbers.Add(number);
		}

		/// <summary>
		/// Whether at most one round of the tube has the number.
		/// </summary>
		public bool CheckTubeRoundNumberUnique(string number)
		{
			return TubeRoundNumbers.FindAll(n => n == number).Count <= 1;
		}

		/// <summary>
		/// Takes the round out of the tube: its number and its blast symbol.
		/// </summary>
		public void DCMDeleteRound(Round round)
		{
			TubeRoundNumbers.Remove(round.GetRoundNumber());
			RemoveBlastSymbol(round.GetRoundNumber());
		}

		/// <summary>
		/// Takes the face (by its id) out of the tube's faces the line holds.
		/// </summary>
		public unsafe void DCMDeleteFace(Face face)
		{
			List<IntPtr> faces = NativeRecord.Get<List<IntPtr>>(m_native, "Faces");
			if (faces != null)
				faces.RemoveAll(f => *NativeMethods.CFace_GetFaceId((CFace*)f) == face.GetFaceId());
		}

		/// <summary>
		/// The chainages the line runs between (the range a round must lie in).
		/// </summary>
		public void GetDCMChainageNos(ref double fromChainage, ref double toChainage)
		{
			fromChainage = GetFromChainage();
			toChainage = GetToChainage();
		}

		/// <summary>
		/// Starts drawing a new item; the drawing's id.
		/// </summary>
		public unsafe int InteractiveBeginDrawing()
		{
			return NativeMethods.CBaseRefLine_InteractiveBeginDrawing(m_native);
		}

		public unsafe void InteractiveEndDrawing(int drawId)
		{
			NativeMethods.CBaseRefLine_InteractiveEndDrawing(m_native, drawId);
		}

		/// <summary>
		/// How many points the drawing (or the edited item) has.
		/// </summary>
		public unsafe void InteractiveDrawingStatus(ref int numberOfPoints)
		{
			numberOfPoints = NativeMethods.CBaseRefLine_InteractiveDrawingStatus(m_native);
		}

		/// <summary>
		/// Adds a point to the drawing; its index, or -10 where its segment would cross the drawing.
		/// </summary>
		public unsafe int InteractiveAddPoint(double x, double y, int drawId)
		{
			return NativeMethods.CBaseRefLine_InteractiveAddPoint(m_native, x, y, drawId);
		}

		public unsafe void InteractiveMovePoint(double x, double y, int drawId, int index)
		{
			NativeMethods.CBaseRefLine_InteractiveMovePoint(m_native, x, y, index);
		}

		public unsafe void InteractiveDeletePoint(int drawId, int index)
		{
			NativeMethods.CBaseRefLine_InteractiveDeletePoint(m_native, index);
		}

		/// <summary>
		/// -1 with the point drawn or edited nearest (x, y) within the tolerance (its index, and
		/// endStatus 1 for an end point); less than -1 without one.
		/// </summary>
		public unsafe int InteractiveQueryPositionHit(ref double x, ref double y, double tolerance, ref int index, ref int endStatus)
		{
			return NativeMethods.CBaseRefLine_InteractiveQueryPositionHit(m_native, ref x, ref y, tolerance, ref index, ref endStatus);
		}

		/// <summary>
		/// -1 with the nearest point of a segment within the tolerance; less than -1 without one.
		/// </summary>
		public unsafe int InteractiveQueryLineHit(ref double x, ref double y, double tolerance)
		{
			return NativeMethods.CBaseRefLine_InteractiveQueryLineHit(m_native, ref x, ref y, tolerance);
		}

		/// <summary>
		/// Inserts a point on the nearest segment (atEnd nonzero: beyond the nearest end); -1 with
		/// its index.
		/// </summary>
		public unsafe int InteractiveInsertPoint(double x, double y, int atEnd, ref int index)
		{
			return NativeMethods.CBaseRefLine_InteractiveInsertPoint(m_native, x, y, atEnd, ref index);
		}

		/// <summary>
		/// Starts editing (or moving) the selected item's points; -11 for a closed polygon.
		/// </summary>
		public unsafe int InteractiveBeginEdit(bool move, double x, double y)
		{
			return NativeMethods.CBaseRefLine_InteractiveBeginEdit(m_native, move);
		}

		public unsafe void InteractiveMoveEntity(double dx, double dy)
		{
			NativeMethods.CBaseRefLine_InteractiveMoveEntity(m_native, dx, dy);
		}

		/// <summary>
		/// Ends the edit, keeping the points or (cancel) dropping them.
		/// </summary>
		public unsafe int InteractiveEndEdit(bool cancel)
		{
			return NativeMethods.CBaseRefLine_InteractiveEndEdit(m_native, cancel);
		}

		/// <summary>
		/// Puts a geology registration of the kind made of the drawing on the line (an InteractiveCodes value).
		/// </summary>
		public unsafe int InteractiveCreateEntity(GeologyEntity entity)
		{
			return NativeMethods.CBaseRefLine_InteractiveCreateEntity(m_native, "CGeologyRegistration", (int)entity, (short)GeologyRegistration.GetGeometryRepresentationFromType(entity));
		}

		/// <summary>
		/// Puts a document of the kind at the drawing's first point on the line.
		/// </summary>
		public unsafe int InteractiveCreateEntity(DocumentEntity entity)
		{
			return NativeMethods.CBaseRefLine_InteractiveCreateEntity(m_native, "CDocumentRegistration", (int)entity, (short)GeologyRegistration.eGeoLocationType.eGeoPoint);
		}

		/// <summary>
		/// Puts a leakage point, area or interval, or a water and frost interval, made of the
		/// drawing on the line.
		/// </summary>
		public unsafe int InteractiveCreateEntity(RockSupportIndex entity)
		{
			switch (entity)
			{
				case RockSupportIndex.PDRT_LEAKAGEPOINT:
					return NativeMethods.CBaseRefLine_InteractiveCreateEntity(m_native, "CLeakagePoint", (int)entity, (short)GeologyRegistration.eGeoLocationType.eGeoPoint);
				case RockSupportIndex.PDRT_LEAKAGEAREA:
					return NativeMethods.CBaseRefLine_InteractiveCreateEntity(m_native, "CLeakageArea", (int)entity, (short)GeologyRegistration.eGeoLocationType.eGeoArea);
				case RockSupportIndex.PDRT_LEAKAGEINTERVAL:
					return NativeMethods.CBaseRefLine_InteractiveCreateEntity(m_native, "CLeakageInterval", (int)entity, (short)GeologyRegistration.eGeoLocationType.eGeoInterval);
				case RockSupportIndex.PDRT_WATERFROSTINTERVAL:
					return NativeMethods.CBaseRefLine_InteractiveCreateEntity(m_native, "CWaterFrostInterval", (int)entity, (short)GeologyRegistration.eGeoLocationType.eGeoInterval);
				default:
					return (int)InteractiveCodes.IC_GeometryNotIC3Wrapper;
			}
		}

		/// <summary>
		/// Takes the selected items off the line (blast symbols go with their rounds).
		/// </summary>
		public unsafe void InteractiveDeleteEntities(string repository, string backgroundRepository)
		{
			NativeMethods.CBaseRefLine_InteractiveDeleteEntities(m_native);
		}

		/// <summary>
		/// Draws the selected item in front of (1) or behind (0) the others of its kind.
		/// </summary>
		public unsafe void InteractiveZOrder(int type)
		{
			NativeMethods.CBaseRefLine_InteractiveZOrder(m_native, type);
		}

		/// <summary>
		/// What the drawing or edit holds, for an error report.
		/// </summary>
		public unsafe string GetDebugString()
		{
			return NativeMethods.CBaseRefLine_GetDebugString(m_native);
		}

		/// <summary>
		/// Writes what the line holds (GetDebugString) to the debug output.
		/// </summary>
		public void DebugAction()
		{
			System.Diagnostics.Debug.WriteLine(GetDebugString());
		}

		/// <summary>
		/// The road model's sections on the line, one a line: the chainage and the numbers of its road
		/// surface points, with a note on a section that does not lie after the one before it or has
		/// no reference line point (number 0).
		/// </summary>
		public unsafe List<string> DebugDumpAndAnalyseRoadModel()
		{
			List<string> lines = new List<string>();
			double previous = double.MinValue;
			foreach (IntPtr profile in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseRoadProfile"))
			{
				double chainage = NativeRecord.Get<double>((void*)profile, "Chainage");
				List<string> numbers = new List<string>();
				foreach (IntPtr point in NativeRecord.Get<List<IntPtr>>((void*)profile, "RoadSurface") ?? new List<IntPtr>())
					numbers.Add(Module1.krt((CBaseSectPoint*)point).ToString(System.Globalization.CultureInfo.InvariantCulture));
				string line = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000}: {1}", chainage, string.Join(" ", numbers));
				if (chainage <= previous)
					line += " (not after the section before)";
				if (!numbers.Contains("0"))
					line += " (no reference line point)";
				lines.Add(line);
				previous = chainage;
			}
			return lines;
		}

		#endregion Plan drawing editing

		#region LandXML

		private static readonly System.Xml.Linq.XNamespace LandXml = "http://www.landxml.org/schema/LandXML-1.2";

		/// <summary>
		/// The road model's sections on the line in chainage order: each chainage with its road
		/// surface points (kept by the line).
		/// </summary>
		private unsafe List<KeyValuePair<double, List<BaseSectPoint>>> RoadSurfaceSections()
		{
			List<KeyValuePair<double, List<BaseSectPoint>>> sections = new List<KeyValuePair<double, List<BaseSectPoint>>>();
			foreach (IntPtr profile in NativeMethods.CBaseRefLine_GetElements(m_native, "CBaseRoadProfile"))
			{
				List<BaseSectPoint> points = new List<BaseSectPoint>();
				foreach (IntPtr point in NativeRecord.Get<List<IntPtr>>((void*)profile, "RoadSurface") ?? new List<IntPtr>())
					points.Add(new BaseSectPoint((CBaseSectPoint*)point));
				sections.Add(new KeyValuePair<double, List<BaseSectPoint>>(NativeRecord.Get<double>((void*)profile, "Chainage"), points));
			}
			sections.Sort((a, b) => a.Key.CompareTo(b.Key));
			return sections;
		}

		/// <summary>
		/// The LandXML file's root, a new one when the file does not exist yet.
		/// </summary>
		private static System.Xml.Linq.XElement LoadLandXml(string fileName)
		{
			if (System.IO.File.Exists(fileName))
				return System.Xml.Linq.XElement.Load(fileName);
			return new System.Xml.Linq.XElement(LandXml + "LandXML", new System.Xml.Linq.XAttribute("version", "1.2"));
		}

		/// <summary>
		/// The file's alignment of the given name, added when it has none.
		/// </summary>
		private static System.Xml.Linq.XElement LandXmlAlignment(System.Xml.Linq.XElement root, string name)
		{
			System.Xml.Linq.XElement alignments = root.Element(LandXml + "Alignments");
			if (alignments == null)
				root.Add(alignments = new System.Xml.Linq.XElement(LandXml + "Alignments"));
			foreach (System.Xml.Linq.XElement existing in alignments.Elements(LandXml + "Alignment"))
				if ((string)existing.Attribute("name") == name)
					return existing;
			System.Xml.Linq.XElement alignment = new System.Xml.Linq.XElement(LandXml + "Alignment", new System.Xml.Linq.XAttribute("name", name));
			alignments.Add(alignment);
			return alignment;
		}

		private static string LandXmlNumber(double value)
		{
			return value.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Adds to the LandXML file (made when missing) the cross-section of the line at the
		/// chainage, under the alignment named by the line's number: the road surface (offset and
		/// height of each point) of the road model's section in force there, named by the
		/// identifying name. 0 when written, -1 when the line has no road surface there or the file
		/// cannot be read or written.
		/// </summary>
		public int AddProfileToLandXMLFile(string fileName, string identifyingName, double chainage)
		{
			KeyValuePair<double, List<BaseSectPoint>> section = RoadSurfaceSections().FindLast(s => s.Key <= chainage);
			if (section.Value == null || section.Value.Count == 0)
				return -1;
			try
			{
				System.Xml.Linq.XElement root = LoadLandXml(fileName);
				System.Xml.Linq.XElement alignment = LandXmlAlignment(root, GetRefLineNo().ToString(System.Globalization.CultureInfo.InvariantCulture));
				System.Xml.Linq.XElement crossSects = alignment.Element(LandXml + "CrossSects");
				if (crossSects == null)
					alignment.Add(crossSects = new System.Xml.Linq.XElement(LandXml + "CrossSects"));
				System.Xml.Linq.XElement surface = new System.Xml.Linq.XElement(LandXml + "DesignCrossSectSurf", new System.Xml.Linq.XAttribute("name", identifyingName ?? ""));
				foreach (BaseSectPoint point in section.Value)
					surface.Add(new System.Xml.Linq.XElement(LandXml + "CrossSectPnt", LandXmlNumber(point.GetX()) + " " + LandXmlNumber(point.GetY())));
				crossSects.Add(new System.Xml.Linq.XElement(LandXml + "CrossSect", new System.Xml.Linq.XAttribute("sta", LandXmlNumber(chainage)),
					new System.Xml.Linq.XAttribute("name", identifyingName ?? ""), surface));
				root.Save(fileName);
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Takes the cross-sections at the chainage (to the millimetre) out of the LandXML file: their
		/// number, or -1 when the file holds none there or cannot be read or written.
		/// </summary>
		public int DeleteProfileFromLandXMLFile(string fileName, double chainage)
		{
			try
			{
				System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Load(fileName);
				List<System.Xml.Linq.XElement> found = new List<System.Xml.Linq.XElement>();
				foreach (System.Xml.Linq.XElement crossSect in root.Descendants(LandXml + "CrossSect"))
					if ((string)crossSect.Attribute("sta") == LandXmlNumber(chainage))
						found.Add(crossSect);
				if (found.Count == 0)
					return -1;
				found.ForEach(crossSect => crossSect.Remove());
				root.Save(fileName);
				return found.Count;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Adds to the LandXML file (made when missing), under the alignment named by the line's
		/// number, the line's longitudinal profile named by the identifying name: the height of the
		/// reference line's road point (number 0) at each road model section from the chainage on.
		/// 0 when written, -1 when no section there has that point or the file cannot be read or
		/// written.
		/// </summary>
		public int AddLongitudinalProfileToLandXMLFile(string fileName, string identifyingName, double chainage)
		{
			System.Xml.Linq.XElement profAlign = new System.Xml.Linq.XElement(LandXml + "ProfAlign", new System.Xml.Linq.XAttribute("name", identifyingName ?? ""));
			foreach (KeyValuePair<double, List<BaseSectPoint>> section in RoadSurfaceSections())
			{
				BaseSectPoint point = section.Value.Find(p => p.GetNo() == 0);
				if (section.Key >= chainage && point != null)
					profAlign.Add(new System.Xml.Linq.XElement(LandXml + "PVI", LandXmlNumber(section.Key) + " " + LandXmlNumber(point.GetY())));
			}
			if (!profAlign.HasElements)
				return -1;
			try
			{
				System.Xml.Linq.XElement root = LoadLandXml(fileName);
				LandXmlAlignment(root, GetRefLineNo().ToString(System.Globalization.CultureInfo.InvariantCulture))
					.Add(new System.Xml.Linq.XElement(LandXml + "Profile", new System.Xml.Linq.XAttribute("name", identifyingName ?? ""), profAlign));
				root.Save(fileName);
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		#endregion LandXML

		#region Cross-section

		/// <summary>
		/// Writes the line's road model for the Leica RoadRunner field program into the file: 0 when
		/// written, else an error code (the stand-in writes no RoadRunner files, see
		/// NativeMethods.CBaseRefLine_CreateLeicaRoadRunnerBinaries).
		/// </summary>
		public unsafe int CreateLeicaRoadRunnerBinaries(string fileName)
		{
			return NativeMethods.CBaseRefLine_CreateLeicaRoadRunnerBinaries(m_native, fileName);
		}

		/// <summary>
		/// Builds the cross-section at the chainage for drawing; errorCode 0, or 1 on a line
		/// without a road model.
		/// </summary>
		public unsafe void BuildInnerTunnelProfile(double chainage, ref int errorCode)
		{
			errorCode = NativeMethods.CBaseRefLine_BuildInnerTunnelProfile(m_native, chainage);
		}

		/// <summary>
		/// Draws the line onto the canvas window's image with the drawing attributes (zoomed to the
		/// window when one is given): the cross-section at fromChainage, or the plan drawing.
		/// </summary>
		public unsafe void DrawMe(IntPtr hWnd, IntPtr hDC, BaseDrawAtt drawAtt, Rectang window, double fromChainage, double toChainage)
		{
			// The stand-in draws on the image itself: the device context lent goes back at once.
			NativeMethods.ReleaseDeviceContext(hDC);
			System.Windows.Forms.PictureBox canvas = System.Windows.Forms.Control.FromHandle(hWnd) as System.Windows.Forms.PictureBox;
			if (canvas == null || canvas.Image == null)
				return;
			System.Drawing.Rectangle? zoom = null;
			if (window != null)
				zoom = System.Drawing.Rectangle.FromLTRB(window.Left, window.Top, window.Right, window.Bottom);
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(canvas.Image))
				NativeMethods.CBaseRefLine_DrawMe(m_native, graphics, drawAtt.Native, canvas.Image.Width, canvas.Image.Height, zoom, fromChainage);
		}

		/// <summary>
		/// A picture of the line, of the size, drawn with the drawing attributes: the plan drawing
		/// over the chainages (as CreatePlanDrawingPolyLines) or the cross-section at
		/// fromChainage; mirrored left to right when asked. The original chainages of the range
		/// (the drawing's before it was widened) are not drawn.
		/// </summary>
		public unsafe System.Drawing.Image CreateImage(BaseDrawAtt drawAtt, System.Drawing.Size size, double fromChainage, double toChainage, bool mirror, double originalFrom, double originalTo)
		{
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			if (drawAtt.GetDrawingMode() == (int)BaseRefLine.DrawingMode.ePlanDrawing)
				NativeMethods.CBaseRefLine_CreatePlanDrawingPolyLines(m_native, fromChainage, toChainage);
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image))
				NativeMethods.CBaseRefLine_DrawMe(m_native, graphics, drawAtt.Native, image.Width, image.Height, null, fromChainage);
			if (mirror)
				image.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
			return image;
		}

		/// <summary>
		/// The road profile in force at the chainage (the line keeps it); null without a road model.
		/// </summary>
		public unsafe BaseRoadProfile GetRoadProfilePtr(double chainage)
		{
			CBaseRoadProfile* profile = NativeMethods.CBaseRefLine_GetRoadProfile(m_native, chainage);
			if (profile == null)
				return null;
			BaseRoadProfile roadProfile = new BaseRoadProfile(profile);
			roadProfile.DoNotFreeUnmanagedResources();
			return roadProfile;
		}

		/// <summary>
		/// Where the grid's x is counted from: the reference line's road point (number 0) at the
		/// line's start, else the line itself (0).
		/// </summary>
		public double GetGridXOrigo()
		{
			BaseRoadProfile profile = GetRoadProfilePtr(GetFromChainage());
			BaseSectPoint point = profile == null ? null : profile.GetRoadPoint(0.0);
			return point == null ? 0.0 : point.GetX();
		}

		/// <summary>
		/// The point as seen in the chainage's direction whichever way the tunnel is blasted (x
		/// mirrored on a line blasted against the chainage); a new point.
		/// </summary>
		public BaseSectPoint GetOnePointRegardlessToBlastDirection(BaseSectPoint point)
		{
			BaseSectPoint result = new BaseSectPoint();
			result.SetNo(point.GetNo());
			result.SetX(IsBlastDirectionInverted() ? -point.GetX() : point.GetX());
			result.SetY(point.GetY());
			return result;
		}

		/// <summary>
		/// How many geology registrations lack their angle to the X axis.
		/// </summary>
		public unsafe int NumberOfInvalidAngles()
		{
			return NativeMethods.CBaseRefLine_NumberOfInvalidAngles(m_native);
		}

		/// <summary>
		/// Works out the missing angles to the X axis from the road model; how many stay invalid
		/// (fromChainage -1 without a road model).
		/// </summary>
		public unsafe int CalcXToAngle(IntPtr hWnd, IntPtr hDC, ref int fromChainage)
		{
			return NativeMethods.CBaseRefLine_CalcAngleToX(m_native, false, ref fromChainage);
		}

		/// <summary>
		/// Works out every geology registration's angle to the X axis again.
		/// </summary>
		public unsafe void ReCalcAngleToX(IntPtr hWnd, IntPtr hDC)
		{
			int fromChainage = 0;
			NativeMethods.CBaseRefLine_CalcAngleToX(m_native, true, ref fromChainage);
		}

		/// <summary>
		/// Lays out the plan drawing between the chainages; the number of items in it (errorCode 0).
		/// </summary>
		public unsafe int CreatePlanDrawingPolyLines(double fromChainage, double toChainage, ref int errorCode, IntPtr hWnd)
		{
			errorCode = 0;
			return NativeMethods.CBaseRefLine_CreatePlanDrawingPolyLines(m_native, fromChainage, toChainage);
		}

		#endregion Cross-section

		/// <summary>
		/// Whether blasted rounds have been put on the line.
		/// </summary>
		public unsafe bool GetHasRounds()
		{
			return NativeMethods.CBaseRefLine_HasRounds(m_native);
		}

		/// <summary>
		/// Writes the task version the line's data is for with a two-digit minor number; false when
		/// it already was.
		/// </summary>
		public unsafe bool ConvertTaskVersion_DoubleDigit(int major, int minor)
		{
			return NativeMethods.CBaseRefLine_SetTaskVersion(m_native, major, minor);
		}

		/// <summary>
		/// The direction of the line's axis at the chainage, in radians from north.
		/// </summary>
		public unsafe double GetAxisDirectionAtChainage(double chainage)
		{
			return NativeMethods.CBaseRefLine_GetAxisDirectionAtChainage(m_native, chainage);
		}

		/// <summary>
		/// How many Q intervals of the line an interval from one chainage to another overlaps,
		/// itself (the one with the given id) counted once: above 1 when it overlaps another.
		/// </summary>
		public unsafe int IsOverlapWithSibling(long id, double fromChainage, double toChainage)
		{
			int count = 1;
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CQInterval"))
			{
				QInterval sibling = new QInterval((CQInterval*)element, false);
				if (sibling.GetId() != id && sibling.GetFromChainage() < toChainage && sibling.GetToChainage() > fromChainage)
					count++;
			}
			return count;
		}

		/// <summary>
		/// Puts a copy of the scanner data on the line. Its geometry (surface) file is marked as
		/// new on the line until the edit ends (DeleteMarkedFiles).
		/// </summary>
		public unsafe bool AddScannedData(ScannedData scannedData)
		{
			NativeMethods.CBaseRefLine_AddElement(m_native, "CScannedData", scannedData.GetNative());
			if (scannedData.ResultFileName != "")
				MarkedFiles().Add(scannedData.ResultFileName);
			return true;
		}

		/// <summary>
		/// Adds to the list the scanner data of the line whose chainage range holds the chainage.
		/// </summary>
		public void GetScannedData(double chainage, ArrayList list)
		{
			foreach (ScannedData data in GetAllScannedData(true))
				if (data.FromChainage <= chainage && chainage <= data.ToChainage)
					list.Add(data);
		}

		/// <summary>
		/// Adds to the list the scanner data of the line that reach into the chainage range.
		/// </summary>
		public void GetAllScannedData(double fromChainage, double toChainage, ArrayList list)
		{
			foreach (ScannedData data in GetAllScannedData(true))
				if (data.FromChainage <= toChainage && fromChainage <= data.ToChainage)
					list.Add(data);
		}

		/// <summary>
		/// The line's scanner data with the original's scanner ID takes the values of the edited
		/// copy (the line holds copies of what was added); false, with the reason, when there is none.
		/// </summary>
		public unsafe bool UpdateScannedData(ScannedData original, ScannedData edited, ref string error)
		{
			foreach (ScannedData data in GetAllScannedData(true))
				if (original != null && edited != null && (data.GetNative() == original.GetNative() || data.ScannerID == original.ScannerID))
				{
					NativeRecord.CopyValues(edited.GetNative(), data.GetNative());
					return true;
				}
			error = "The scanner data is not on reference line " + GetRefLineNo() + ".";
			return false;
		}

		private unsafe List<string> MarkedFiles()
		{
			if (!NativeRecord.Has(m_native, "MarkedFiles"))
				NativeRecord.Set(m_native, "MarkedFiles", new List<string>());
			return NativeRecord.Get<List<string>>(m_native, "MarkedFiles");
		}

		/// <summary>
		/// Ends an edit for the scanner data geometry files marked on the line (those of the sets
		/// added in it): SCANDAT_GEOM_DEL.SAVE_THEM keeps them, DELETE_THEM deletes them. Either way
		/// the marks are gone.
		/// </summary>
		public void DeleteMarkedFiles(int mode)
		{
			List<string> files = MarkedFiles();
			if (mode == SCANDAT_GEOM_DEL.DELETE_THEM)
				foreach (string file in files)
					if (System.IO.File.Exists(file))
						System.IO.File.Delete(file);
			files.Clear();
		}

		/// <summary>
		/// The scanner data on the line (kept by the line); the inactive ones too when asked for.
		/// </summary>
		public unsafe List<ScannedData> GetAllScannedData(bool includeInactive)
		{
			List<ScannedData> result = new List<ScannedData>();
			foreach (IntPtr element in NativeMethods.CBaseRefLine_GetElements(m_native, "CScannedData"))
			{
				ScannedData data = new ScannedData((CScannedData*)element);
				data.m_refLine = this;
				if (includeInactive || data.IsActive)
					result.Add(data);
			}
			return result;
		}

		/// <summary>
		/// Frees the native line, and with it its elements, only when this wrapper owns it.
		/// </summary>
		public unsafe void WDispose()
		{
			if (m_bdeleteUnmanaged && m_native != null)
				NativeMethods.CBaseRefLine_Delete(m_native);
			m_native = null;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				WDispose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
