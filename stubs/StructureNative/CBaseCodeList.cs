// Stand-in for the native tunnel structure library: the code lists (CBaseCodeList) that name the
// integer codes of the rock support and geology records.
using System.Collections.Generic;

namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    /// <summary>
    /// A native code list: code to name, in code order. Code 0 is the empty entry of every list.
    /// </summary>
    public unsafe struct CBaseCodeList
    {
        private int m_reserved;

        public enum StandardCodeList
        {
            BOLT_TYPE,
            CORROSION_PROTECTION_TYPE,
            PROFILE_SECTOR_BOUNDARY_CODE_LIST,
            INV_PROFILE_SECTOR_BOUNDARY_CODE_LIST,
            CONSTRUCTION_LOCATION,
            CONCRETE_GRADE,
            DURABILITY_CLASS,
            ENERGY_ABSORPTION_CLASS,
            ADDITIVE_COMPOUND_TYPE,
            FIBER_REINFORCEMENT_TYPE,
            ROCK_SUPPORT_MATERIAL_TYPE,
            REINFORCEMENT_STEEL_QUALITY,
            STEEL_STRAP_TYPE,
            EXPOSURE_CLASS,
            SUPERVISION_CLASS,
            DRAINAGE_CLOTH_TYPE,
            BOLT_PLATE_TYPE,
            DRILLING_DIRECTION,
            MATERIAL_TYPE,
            MATERIAL_COLOR,
            MATERIAL_STRUCTURE,
            MATERIAL_TEXTURE,
            MATERIAL_GRAIN_SIZE,
            MATERIAL_STRENGTH,
            ROCK_WEATHERING_DEGREE,
            ROCKBURST,
            ZONE_TYPE,
            INJECTION_TYPE,
            LEAKAGE_DESCRIPTION,
            WATER_FROST_TYPE,
            BACKGROUND_IMAGE
        }

        private static readonly Dictionary<StandardCodeList, string[]> s_standard = new Dictionary<StandardCodeList, string[]>
        {
            { StandardCodeList.BOLT_TYPE, new[] { "Rebar bolt, grouted", "End-anchored bolt", "Combination bolt", "Friction bolt", "Cable bolt" } },
            { StandardCodeList.CORROSION_PROTECTION_TYPE, new[] { "None", "Hot-dip galvanized", "Galvanized and epoxy coated", "Stainless steel" } },
            { StandardCodeList.PROFILE_SECTOR_BOUNDARY_CODE_LIST, new[] { "Left wall foot", "Left wall", "Left abutment", "Crown", "Right abutment", "Right wall", "Right wall foot" } },
            { StandardCodeList.INV_PROFILE_SECTOR_BOUNDARY_CODE_LIST, new[] { "Right wall foot", "Right wall", "Right abutment", "Crown", "Left abutment", "Left wall", "Left wall foot" } },
            { StandardCodeList.CONSTRUCTION_LOCATION, new[] { "At the face", "Behind the face" } },
            { StandardCodeList.CONCRETE_GRADE, new[] { "B25", "B30", "B35", "B45" } },
            { StandardCodeList.DURABILITY_CLASS, new[] { "M40", "M45", "M60", "MF40", "MF45" } },
            { StandardCodeList.ENERGY_ABSORPTION_CLASS, new[] { "E500", "E700", "E1000" } },
            { StandardCodeList.ADDITIVE_COMPOUND_TYPE, new[] { "Accelerator", "Plasticizer", "Retarder", "Silica fume" } },
            { StandardCodeList.FIBER_REINFORCEMENT_TYPE, new[] { "Steel fibres", "Synthetic fibres" } },
            { StandardCodeList.ROCK_SUPPORT_MATERIAL_TYPE, new[] { "Steel", "Concrete", "Shotcrete" } },
            { StandardCodeList.REINFORCEMENT_STEEL_QUALITY, new[] { "B500NA", "B500NB", "B500NC" } },
            { StandardCodeList.STEEL_STRAP_TYPE, new[] { "Flat strap", "Channel strap", "Mesh strap" } },
            { StandardCodeList.EXPOSURE_CLASS, new[] { "XC1", "XC2", "XC3", "XC4", "XD1", "XD2", "XD3", "XS1", "XS2", "XS3" } },
            { StandardCodeList.SUPERVISION_CLASS, new[] { "Simplified", "Normal", "Extended" } },
            { StandardCodeList.DRAINAGE_CLOTH_TYPE, new[] { "Geotextile", "PE foam" } },
            { StandardCodeList.BOLT_PLATE_TYPE, new[] { "Flat plate", "Domed plate", "Square plate" } },
            { StandardCodeList.DRILLING_DIRECTION, new[] { "Radial", "Forward", "Backward", "Vertical", "Horizontal" } },
            { StandardCodeList.MATERIAL_TYPE, new[] { "Granite", "Gneiss", "Limestone", "Sandstone", "Shale", "Basalt", "Quartzite" } },
            { StandardCodeList.MATERIAL_COLOR, new[] { "Grey", "Dark grey", "Light grey", "Red", "Green", "Black", "White" } },
            { StandardCodeList.MATERIAL_STRUCTURE, new[] { "Massive", "Foliated", "Banded", "Schistose" } },
            { StandardCodeList.MATERIAL_TEXTURE, new[] { "Granular", "Porphyritic", "Crystalline" } },
            { StandardCodeList.MATERIAL_GRAIN_SIZE, new[] { "Fine", "Medium", "Coarse" } },
            { StandardCodeList.MATERIAL_STRENGTH, new[] { "Very low", "Low", "Medium", "High", "Very high" } },
            { StandardCodeList.ROCK_WEATHERING_DEGREE, new[] { "Fresh", "Slightly weathered", "Moderately weathered", "Highly weathered", "Completely weathered" } },
            { StandardCodeList.ROCKBURST, new[] { "Cracking sounds", "Spalling", "Slabbing", "Rock burst" } },
            { StandardCodeList.ZONE_TYPE, new[] { "Weakness zone", "Crushed zone", "Clay zone", "Fault" } },
            { StandardCodeList.INJECTION_TYPE, new[] { "Cement", "Micro cement", "Chemical" } },
            { StandardCodeList.LEAKAGE_DESCRIPTION, new[] { "Dry", "Damp", "Dripping", "Running", "Flowing" } },
            { StandardCodeList.WATER_FROST_TYPE, new[] { "Water", "Frost", "Water and frost" } },
            { StandardCodeList.BACKGROUND_IMAGE, new[] { "Photo", "Drawing", "Scan" } }
        };

        /// <summary>
        /// A new copy of a standard list; the caller frees it with Delete.
        /// </summary>
        public static CBaseCodeList* GetStandardCodeList(StandardCodeList list)
        {
            var names = new List<string> { "" };
            names.AddRange(s_standard[list]);
            return NativeHeap.New<CBaseCodeList>(names);
        }

        /// <summary>
        /// The name of a code, or "" for a code the list does not hold. With withCode the code is
        /// put in front of the name ("2 - B30").
        /// </summary>
        public static string GetNameForCode(CBaseCodeList* list, int code, bool withCode)
        {
            List<string> names = NativeHeap.Get<List<string>>(list);
            if (code < 0 || code >= names.Count)
                return "";
            return withCode && code != 0 ? code + " - " + names[code] : names[code];
        }

        /// <summary>
        /// The code of a name, or -1 where the list holds no such name.
        /// </summary>
        public static int GetCodeForName(CBaseCodeList* list, string name)
        {
            return NativeHeap.Get<List<string>>(list).IndexOf(name);
        }

        /// <summary>
        /// Every name, in code order, the empty entry (code 0) first.
        /// </summary>
        public static string[] GetAllNames(CBaseCodeList* list)
        {
            return NativeHeap.Get<List<string>>(list).ToArray();
        }

        public static void Delete(CBaseCodeList* list)
        {
            NativeHeap.Delete(list);
        }
    }
}
