namespace Cyvovo.Beldalio.DoubletChecker {
    /// <summary>
    /// Fixed integer type codes for feature types and attributes; saved data and lookups compare
    /// against these exact values, so existing values must not be renumbered.
    /// </summary>
    public static class TypeIdDefinitions
    {
        //BeldaLio(SPClassic)や道路用語選択参照
        #region Ground Investigation

        public const int GroundInvestigationId = 1500026; //Ground Investigation(地盤調査)
        /// <summary>
        /// The ground investigation ids fall in one block, but their order carries no meaning, as
        /// the borehole id sits just below the ground investigation id.
        /// </summary>
        public const int BoreHoleId = 1500025; //Borehole(ボーリング穴)
        public const int FieldInvestigationId = 1500059; //Field Investigation (実地調査)
        public const int InterpretedPointId = 1500028;// Interpreted Point(解析点)
        public const int InterpretedLineId = 1500027;// Interpreted Lines(解析線)
        public const int SoilTestId = 1500008;// Soil Test
        public const int SoilTestPartId = 1500007;// Soil Test Part

        public const int ConePenetrationTestId = 1500012; //Cone penetration test
        public const int ConePenetrationTestComplementaryId = 1500011; //Cone penetration Test Complementary

        public const int CoreDrillingId = 1500002;

        public const int EnvironmentalInvestigationId = 1500004;
        public const int GroundWaterMeasurementId = 1500015;

        public const int PenetrationTestId = 1500010;
        public const int PercussionSoundingId = 1500018;
        public const int PointPressureSoundingId = 1500013;
        public const int PorePressureSoundingId = 1500022;
        public const int RamSoundingId = 1500021;
        public const int SettlementMeasurementId = 1500014;
        public const int SoilRockDrillingId = 1500020;
        public const int StaticSoundingId = 1500019;
        public const int VaneTestId = 1500017;
        public const int WeightSoundingId = 1500016;

        #endregion

        #region Ground Model

        // 初期地盤調査
        public const int InitialGroundInvestigationNameId = 1500339; // 名前(Name)
        /// <summary>
        /// Attribute ids in this region share the numeric space with the feature ids above, so a
        /// value may also appear as a feature id.
        /// </summary>
        public const int InitialGroundInvestigationGuidId = 1500351;// 地盤モデルGUID(Feature Identity)(Guid)
        public const int InitialGroundInvestigationProjectNoId = 1500105; // 案件番号(Project No)
        public const int InitialGroundInvestigationCompanyId = 1500278; // 委託会社(Company)
        /// <summary>
        /// This has the same value as WeightSoundingId, so a switch over both constants will not
        /// compile.
        /// </summary>
        public const int InitialGroundInvestigationDateId = 1500016; // 調査日(Date)
        /// <summary>
        /// This value has one digit fewer than its neighbours; it is kept exactly as defined, since
        /// any lookup keyed on it depends on this value.
        /// </summary>
        public const int InitialGroundInvestigationContractorId = 150368; // 契約者(Contractor)
        // ボーリング孔調査リスト
        public const int BoreHoleInvestigationListId = 1500153;// Borehole Investigations(試錐位置)

        #endregion

        #region FeatureCatalog

        /// <summary>
        /// Catalog attribute codes use the 2001xxx and 1900xxx ranges as well as 1500xxx.
        /// </summary>
        public const int NameId = 2001187; // 文字列(Name)
        public const int PointId = 2001031;  // [非推奨] 点 (Point)

        public const int CurveId = 1500122; // 曲線(Curve)

        public const int DrilledCurve = 1500067; // ドリルドカーブ(追跡曲線)(Drilled Curve)

        public const int LayerClassificationId = 1500129; // 地層分類(Layer Classification)
        public const int MethodCodeId = 1500262; // 調査方法(Method Code)

        public const int StartLengthId = 1500056; // 開始測点(Start Length)
        public const int StopLengthId = 1500055; // 終了測点(End Length)

        public const int ResponsibleStruct = 1500279; //責任主体(Responsible Party)
        public const int ResponsiblePartyRole = 1500273; //役割(Role)

        public const int AttachmentStruct = 2001147; // 添付ファイル (Attachment)
        public const int ContentType = 1900052; // Content Type
        public const int ContentBlob = 1900051; // コンテンツ BLOB (Content Blob)
        /// <summary>
        /// This has the same value as InitialGroundInvestigationProjectNoId, so both names refer to
        /// one attribute code.
        /// </summary>
        public const int ProjectNumberId = 1500105; // プロジェクト番号(Project Number)
        #endregion
    }
}
