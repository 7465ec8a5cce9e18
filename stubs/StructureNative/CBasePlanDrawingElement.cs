// Stand-in for the native tunnel structure library: the common part of every element drawn on the
// plan drawing (rock support, geology, leakage...): chainage range, sector boundaries, date, surveyor,
// comment, task feature id and text position. The values live in the element's NativeRecord.
using System;
using CDom;
using CyvoVo.Novapoint.DomainSupport.Core;

namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public unsafe struct CBasePlanDrawingElement
    {
        private int m_handle;

        private static long s_lastObjectId;

        private void* Self
        {
            get { fixed (CBasePlanDrawingElement* self = &this) return self; }
        }

        /// <summary>
        /// The element as a model object; its id is given when first asked for and then kept.
        /// </summary>
        public CDomObject* GetDomObjPtr()
        {
            if (!NativeRecord.Has(Self, "ObjectId"))
                NativeRecord.Set(Self, "ObjectId", ++s_lastObjectId);
            return (CDomObject*)Self;
        }

        public TextPosition_e GetTextPos() => NativeRecord.Get<TextPosition_e>(Self, "TextPos");

        public void SetTextPos(TextPosition_e position) => NativeRecord.Set(Self, "TextPos", position);

        public double GetFromChainage() => NativeRecord.Get<double>(Self, "FromChainage");

        public void SetFromChainage(double chainage) => NativeRecord.Set(Self, "FromChainage", chainage);

        public double GetToChainage() => NativeRecord.Get<double>(Self, "ToChainage");

        public void SetToChainage(double chainage) => NativeRecord.Set(Self, "ToChainage", chainage);

        /// <summary>
        /// A code of the profile sector boundary code list (0: none).
        /// </summary>
        public int GetLeftSectorBoundary() => NativeRecord.Get<int>(Self, "LeftSectorBoundary");

        public void SetLeftSectorBoundary(int code) => NativeRecord.Set(Self, "LeftSectorBoundary", code);

        public int GetRightSectorBoundary() => NativeRecord.Get<int>(Self, "RightSectorBoundary");

        public void SetRightSectorBoundary(int code) => NativeRecord.Set(Self, "RightSectorBoundary", code);

        /// <summary>
        /// The same boundary seen from the other end of the tunnel: the code of the mirrored sector
        /// (the inverse code list is the sector list in reverse order); 0 stays 0.
        /// </summary>
        public static int CalculateInverseSectorBoundary(int code)
        {
            CBaseCodeList* list = CBaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.PROFILE_SECTOR_BOUNDARY_CODE_LIST);
            int count = CBaseCodeList.GetAllNames(list).Length - 1;
            CBaseCodeList.Delete(list);
            return code <= 0 || code > count ? code : count + 1 - code;
        }

        /// <summary>
        /// Whether the element is selected on the plan drawing.
        /// </summary>
        public bool IsSelected() => NativeRecord.Get<bool>(Self, "Selected");

        public bool HasDateTime() => NativeRecord.Has(Self, "DateTime");

        public DateTime GetDateTime() => NativeRecord.Get<DateTime>(Self, "DateTime");

        public void SetDateTime(DateTime dateTime) => NativeRecord.Set(Self, "DateTime", dateTime);

        public void ClearDateTime() => NativeRecord.Clear(Self, "DateTime");

        public string GetSurveyor() => NativeRecord.Get<string>(Self, "Surveyor") ?? "";

        public void SetSurveyor(string surveyor) => NativeRecord.Set(Self, "Surveyor", surveyor);

        public string GetComment() => NativeRecord.Get<string>(Self, "Comment") ?? "";

        public void SetComment(string comment) => NativeRecord.Set(Self, "Comment", comment);

        /// <summary>
        /// The id of the element's feature in the task it was read from or written to ("" if none).
        /// </summary>
        public string GetDCMFeatureID() => NativeRecord.Get<string>(Self, "DCMFeatureID") ?? "";

        public void SetDCMFeatureID(string id) => NativeRecord.Set(Self, "DCMFeatureID", id);
    }
}
