/*
 * Reads land-use plan attributes from the features chosen in the calculation basis into the tool
 * options, and on confirm writes them back. GetAttributes runs on construction and whenever the
 * calculation basis options change, so the guide page starts prefilled. When several plan-area
 * features are selected, later ones overwrite earlier ones. SetAttributes first puts the capture
 * and update dates on each feature's shapes. Then, depending on the chosen standard, it either
 * touches the plan identification or resolves the nested country, county, municipality and
 * vertical level codes to enum values and sets or deletes them. InitializeOptions and StoreOptions
 * copy the same option fields to and from the task serializer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Each method fetches the calculation-basis features again instead of keeping them, so every
    /// call sees the selection as it is at that moment.
    /// </summary>
    public class LandUsePlanningTool : AttachedProjectAndConversionFileToolBase
    {

        #region Private definitions

        /// <summary>
        /// Feature type ids of the three plan-area kinds; the nested area-plan struct is only read
        /// or written on features of these types.
        /// </summary>
        private const int RpAreaId = 2100112;
         
        private const int RbAreaId = 2100134;
        private const int KpAreaId = 2100051;

        /// <summary>
        /// Feature type ids of the two legal-line kinds; together with the RB and RP area types,
        /// not the KP one, they select which features get a vertical level.
        /// </summary>
        private const int RbJuridiskLinjeId = 2100297;
        private const int RpJuridiskLinjeId = 2100099;

        // PIDs for RP-Område standard 4.2
        private const int areaPlanId = 2100144;
        /// <summary>
        /// Country is the only code that getPid matches as a raw string; the others are compared as
        /// integers.
        /// </summary>
        private const int landkode = 2200127;
        private const int fylkesnummer = 2200125;
        private const int kommunenummer = 2200126;
        /// <summary>
        /// Plan id may sit both inside the struct and directly on the feature, and GetAttributes
        /// reads both.
        /// </summary>
        private const int planidentifikasjon = 2100067;

        // PIDs for system metadata
        private const int FirstDigitalizeDate = 119924;
        private const int oppdateringsdato = 119915;

        /// <summary>
        /// Vertical level lives on the feature itself, not inside the area-plan struct.
        /// </summary>
        private const int verticalLevel = 2100030;

        private const int SystemMetadataForSpatialAttributes = 119002;
        private const int quality = 119901;

        #endregion

        /// <summary>
        /// One opener per tool instance, registered with the task performer registry by the
        /// constructor.
        /// </summary>
        private readonly TaskPerformers.LandUsePlanningOpener m_Opener;

        public LandUsePlanningTool()
            : base(new LandUsePlanningToolOptions())
        {
            m_Opener = new TaskPerformers.LandUsePlanningOpener();
            // Registration happens per construction, so every new tool instance registers its own
            // opener.
            Novapoint.TaskPerformerRegistry.Register(m_Opener);

            // Re-reading on every change of the calculation basis options keeps the guide fields
            // in step with the current selection.
            CalculationBasisHandler.CalcBasisQueryTool.Options.Changed += new EventHandler(CalcBasisOptions_Changed);

            // Initial read, so Options carries values from the selection before the user edits
            // anything.
            GetAttributes();
        }

        void CalcBasisOptions_Changed(object sender, EventArgs e)
        {
            GetAttributes();
        }

        /// <summary>
        /// Writes attributes before handing on to the base confirm; when validation fails,
        /// doConfirm is forced to false and nothing is written.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            if (Validate())
            {
                // SetAttributes runs before base.Confirm, so an exception thrown while writing
                // attributes keeps the confirm from reaching the base.
                SetAttributes();
                base.Confirm(ref doConfirm);                
            }
            else
            {
                doConfirm = false;
            }
        }

        /// <summary>
        /// Validering av informasjonen på selve guidesiden i Novapoint
        /// </summary>
        /// <returns></returns>
        private bool Validate()
        {
            // Returns true unconditionally, so Confirm always goes on to SetAttributes.
            return true;
        }

        protected override bool CanConfirm()
        {
            // The environment country code is lowered before comparing, so any casing of norway or
            // sweden passes; every other country can never confirm.
            if (Novapoint.Instance.Environment.CountryCode.ToLower() == "norway" || Novapoint.Instance.Environment.CountryCode.ToLower() == "sweden")
                return base.CanConfirm() && !HasReadOnlyInCalculationBase();
            else
                return false;

        }

        /// <summary>
        /// Sjekker om valgene i kalkuleringsgrunnlaget peker på readonlyeiendommer
        /// </summary>
        /// <returns></returns>
        private bool HasReadOnlyInCalculationBase()
        {
            // Cached CurrentFeatures are used when present; otherwise the current query is run,
            // and a null from both becomes an empty sequence, for which the method returns false.
            var currentFeatures = CalculationBasisHandler.CalcBasisQueryTool.Options.CurrentFeatures ?? CalculationBasisHandler.CalcBasisQueryTool.Options.RunCurrentQuery(true);
            var features = currentFeatures ?? Enumerable.Empty<Core.QuadriFeatureItem>();
            foreach (var f in features)
            {
                // A single read-only feature is enough to block confirm.
                if (f.ReadOnly)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Henter ut attributtene basert på valgte elementer i planområdet
        /// </summary>
        private void GetAttributes()
        {
            // Same fallback as in HasReadOnlyInCalculationBase: cached features, else a fresh
            // query, else an empty sequence.
            var currentFeatures = CalculationBasisHandler.CalcBasisQueryTool.Options.CurrentFeatures ?? CalculationBasisHandler.CalcBasisQueryTool.Options.RunCurrentQuery(true);
            var features = currentFeatures ?? Enumerable.Empty<Core.QuadriFeatureItem>();

            // Every matching feature writes into the same Options fields, so with several plan
            // areas selected the values of the last one read are kept.
            foreach (var feature in features)
            {
                if (feature.FeatureTypeId == RpAreaId || feature.FeatureTypeId == RbAreaId || feature.FeatureTypeId == KpAreaId)
                {
                    // Struct path: country, county, municipality and plan id are read from the
                    // sub-attributes of the area-plan struct.
                    if (feature.Attributes.ContainsAttribute(areaPlanId))
                    {
                        Core.QuadriStructAttribute areaPLanUnit = (Core.QuadriStructAttribute)feature.Attributes.GetAttribute(areaPlanId);
                        Core.QuadriAttributeSet set = areaPLanUnit.SubAttributes;

                        // Land
                        if (set.ContainsAttribute(landkode))
                        {
                            // The as-cast with a null check skips a country attribute of another
                            // type; the county and municipality reads below use direct casts,
                            // which throw InvalidCastException on another type.
                            Core.QuadriEnumAttribute countryCodeAttribute = set.GetAttribute(landkode) as Core.QuadriEnumAttribute;
                            if (countryCodeAttribute != null)
                            {
                                Options.CountryCode = countryCodeAttribute.ActualValue.ToString();
                            }
                        }
                        //Fylke
                        if (set.ContainsAttribute(fylkesnummer))
                        {
                            Core.QuadriEnumAttribute countyCodeAttribute = (Core.QuadriEnumAttribute)set.GetAttribute(fylkesnummer);
                            string countyCodeString = countyCodeAttribute.ActualValue.ToString();

                            //Sikrer at fylkeskoden inneholder 2 siffer. Dette er nødvendig for å kunne sette en PID senere
                            if (countyCodeString != null)
                            {
                                // Only a value of exactly one character is padded, for example "7"
                                // becomes "07"; values of any other length are stored as they are.
                                if (countyCodeString.Length == 1)
                                    Options.CountyCode = "0" + countyCodeString.ToString();
                                else
                                    Options.CountyCode = countyCodeString.ToString();
                            }
                        }
                        //Kommune
                        if (set.ContainsAttribute(kommunenummer))
                        {
                            Core.QuadriEnumAttribute municipalityCodeAttribute = (Core.QuadriEnumAttribute)set.GetAttribute(kommunenummer);
                            string municipalityCodeString = municipalityCodeAttribute.ActualValue.ToString();

                            //Sikrer at kommunenaummeret inneholder 4 siffer. Dette er nødvendig for å kunne sette en PID senere
                            if (municipalityCodeString != null)
                            {
                                // Only a three-character value is padded, for example "123"
                                // becomes "0123"; four-character values and shorter ones such as
                                // "12" are stored unchanged.
                                if (municipalityCodeString.Length == 3)
                                    Options.MunicipalityCode = "0" + municipalityCodeString.ToString();
                                else
                                    Options.MunicipalityCode = municipalityCodeString.ToString();
                            }
                        }
                        //Plan av type RP, KP eller RU
                        if (set.ContainsAttribute(planidentifikasjon))
                        {
                            Core.QuadriStringAttribute planAttribute = set.GetAttribute(planidentifikasjon) as Core.QuadriStringAttribute;
                            if (planAttribute != null)
                            {
                                Options.PlanId = planAttribute.Value;
                            }
                        }
                    }
                    // The plan id directly on the feature is read after the struct one, so for the
                    // same feature it overrides the struct value.
                    if (feature.Attributes.ContainsAttribute(planidentifikasjon))
                    {
                        Core.QuadriStringAttribute planAttribute = feature.Attributes.GetAttribute(planidentifikasjon) as Core.QuadriStringAttribute;
                        if (planAttribute != null)
                        {
                            Options.PlanId = planAttribute.Value;
                        }
                    }


                    // A municipality directly on the feature gets the same three-to-four padding
                    // and, being read last, overrides the struct value.
                    if (feature.Attributes.ContainsAttribute(kommunenummer))
                    {
                        Core.QuadriEnumAttribute municipalityCodeAttribute = (Core.QuadriEnumAttribute)feature.Attributes.GetAttribute(kommunenummer);

                        string municipalityid = municipalityCodeAttribute.GetValue().ToString();


                        string municipalityCodeString = municipalityCodeAttribute.ActualValue.ToString();

                        //Sikrer at kommunenaummeret inneholder 4 siffer. Dette er nødvendig for å kunne sette en PID senere
                        if (municipalityCodeString != null)
                        {
                            if (municipalityCodeString.Length == 3)
                                Options.MunicipalityCode = "0" + municipalityCodeString.ToString();
                            else
                                Options.MunicipalityCode = municipalityCodeString.ToString();
                        }
                    }
                }
            }
        }

        #region ToolBase Overrides

        /// <summary>
        /// Writes Options onto every feature in the calculation basis. The two dates are parsed
        /// once. Then, for each feature, the shape dates are set. In Norway or Sweden the Standard
        /// text decides the rest: a standard containing 3.4, 4.0, 4.1 or 4.2 only touches the plan
        /// identification, while any other standard writes the struct codes and the vertical level.
        /// After the loop, a warning is logged if any KeyNotFoundException was caught.
        /// </summary>
        public void SetAttributes()
        {
            LandUsePlanningToolOptions toolOptions = this.Options;
            string projectSystemCountryCode = Novapoint.Instance.Environment.CountryCode;
            var currentFeatures = CalculationBasisHandler.CalcBasisQueryTool.Options.CurrentFeatures ?? CalculationBasisHandler.CalcBasisQueryTool.Options.RunCurrentQuery(true);
            var features = currentFeatures ?? Enumerable.Empty<Core.QuadriFeatureItem>();

            Core.QuadriModel activeModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as Core.QuadriModel;
            Core.QuadriFeatureSet featureSet = activeModel.Project.GetCompleteFeatureSet();

            // *** FIRSTCAPTUREDATE AND UPDATEDATE ***
            DateTime? firstCaptureDt = null;
            // Dates are expected as eight digits: year in characters 0-3, month in 4-5, day in
            // 6-7. Null or any other length leaves the date null, and that null is still written
            // to the shapes. Non-digits make Convert.ToInt32 throw FormatException, and an
            // impossible month or day makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            if (toolOptions.FirstDigitalizationDate != null && toolOptions.FirstDigitalizationDate.Length == 8)
            {
                int year = Convert.ToInt32(toolOptions.FirstDigitalizationDate.Substring(0, 4));
                int month = Convert.ToInt32(toolOptions.FirstDigitalizationDate.Substring(4, 2));
                int day = Convert.ToInt32(toolOptions.FirstDigitalizationDate.Substring(6, 2));
                firstCaptureDt = new DateTime(year, month, day);
            }


            DateTime? updateDt = null;
            // Same eight-digit layout and null rule as the first capture date.
            if (toolOptions.UpdateDate != null && toolOptions.UpdateDate.Length == 8)
            {
                int year = Convert.ToInt32(toolOptions.UpdateDate.Substring(0, 4));
                int month = Convert.ToInt32(toolOptions.UpdateDate.Substring(4, 2));
                int day = Convert.ToInt32(toolOptions.UpdateDate.Substring(6, 2));
                updateDt = new DateTime(year, month, day);
            }


            // Counts caught KeyNotFoundExceptions; any count above zero triggers the single
            // warning after the loop.
            int attributeSetCount = 0;
            int notFoundCount = features.Count();
            foreach (var feature in features)
            {

                // Shape dates are written for every feature, before and regardless of the country
                // and standard checks.
                ProcessShapeAttributesForFeature(feature, firstCaptureDt, updateDt);

                // Same case-insensitive country test as CanConfirm, repeated for each feature.
                if (Novapoint.Instance.Environment.CountryCode.ToLower() == "norway" || Novapoint.Instance.Environment.CountryCode.ToLower() == "sweden")
                {
                    // Contains matches substrings, so any Standard text that includes one of these
                    // version strings takes this branch.
                    if (toolOptions.Standard.Contains("3.4") ||
                        toolOptions.Standard.Contains("4.0") ||
                        toolOptions.Standard.Contains("4.1") ||
                        toolOptions.Standard.Contains("4.2"))
                    {
                        if (feature.Attributes.ContainsAttribute(planidentifikasjon))
                        {
                            Core.QuadriStringAttribute planidentifikasjonAttribute;

                            // A KeyNotFoundException here is counted and the loop goes on with the
                            // next feature; other exceptions propagate out of SetAttributes.
                            try
                            {
                                planidentifikasjonAttribute =
                                    (Core.QuadriStringAttribute)
                                    feature.Attributes.GetAttribute(planidentifikasjon) as Core.QuadriStringAttribute;
                                if (planidentifikasjonAttribute != null)
                                    planidentifikasjonAttribute.SetValue(planidentifikasjon);
                            }
                            catch (KeyNotFoundException keyException)
                            {
                                var message = keyException.Message;
                                attributeSetCount++;
                            }
                        }

                    }
                    else
                    {
                        // Struct codes are only written on the three plan-area types and only when
                        // the struct is already present; this code never creates the struct.
                        if (
                            (feature.FeatureTypeId == RpAreaId || feature.FeatureTypeId == RbAreaId || feature.FeatureTypeId == KpAreaId)
                            )
                        {
                            if (feature.Attributes.ContainsAttribute(areaPlanId))
                            {
                                Core.QuadriStructAttribute areaPLanUnit = (Core.QuadriStructAttribute)feature.Attributes.GetAttribute(areaPlanId);
                                Core.QuadriAttributeSet set = areaPLanUnit.SubAttributes;

                                // Land
                                if (toolOptions.CountryCode != null && toolOptions.CountryCode == "NO")
                                {
                                    // getPid gives the enum value id or -1; on -1 the existing
                                    // attribute is left as it is.
                                    int id = getPid(landkode, toolOptions.CountryCode);
                                    if (id > -1)
                                    {
                                        Core.QuadriBaseAttribute attribute = set.EnsureAttribute(landkode);
                                        attribute.SetValue(id);
                                    }
                                }
                                else if (set.ContainsAttribute(landkode))
                                {
                                    set.DeleteAttribute(landkode);
                                }

                                //Fylke
                                if (toolOptions.CountyCode != null && toolOptions.CountyCode.Length > 0)
                                {

                                    // getPid turns the padded code back into an integer string, so
                                    // "07" is matched as "7"; a non-numeric code makes
                                    // Convert.ToInt32 throw FormatException.
                                    int id = getPid(fylkesnummer, toolOptions.CountyCode);
                                    if (id > -1)
                                    {
                                        // Unlike the country branch, which sets the raw id, this
                                        // enum attribute is set to a QuadriEnumValue object, so
                                        // the id is mapped back through the meta model's legal
                                        // values.
                                        Core.QuadriEnumAttribute attribute = set.EnsureAttribute(fylkesnummer) as Core.QuadriEnumAttribute;
                                        Core.QuadriEnumValue enumValue = null;
                                        //Henter ut MetaModelen
                                        Core.QuadriModel activeMetaModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as Core.QuadriModel;
                                        Cyvovo.Beldalio.Core.QuadriMetaModel metaModel = new Cyvovo.Beldalio.Core.QuadriMetaModel(activeMetaModel);
                                        //Henter data om et attribut som skal settes
                                        Core.QuadriAttributeType attributeType = metaModel.AttributeTypes.Find(fylkesnummer);
                                        if (attributeType != null)
                                        {
                                            //Henter ut tilgjengelige enumverdier for en enumtype
                                            ReadOnlyCollection<Core.QuadriEnumValue> enumValues = attributeType.LegalValues;
                                            //Finner den avledede enumen i settet med tilgjengelige enumverdier.
                                            //Denne enumverdien skal settes på attributtet.
                                            foreach (Core.QuadriEnumValue val in enumValues)
                                            {
                                                // The loop runs to the end without break, so the
                                                // last legal value with this id is the one used; if
                                                // none matches, enumValue stays null and null is
                                                // passed to SetValue.
                                                if (val.Id == id)
                                                    enumValue = val;
                                            }
                                        }
                                        //Setter attributtet til enumen
                                        attribute.SetValue(enumValue);
                                    }
                                }
                                else if (set.ContainsAttribute(fylkesnummer))
                                {
                                    set.DeleteAttribute(fylkesnummer);
                                }
                                //Kommune
                                if (toolOptions.MunicipalityCode != null && toolOptions.MunicipalityCode.Length > 0)
                                {

                                    // Same resolution as the county: the id comes from getPid,
                                    // then the matching QuadriEnumValue is taken from the legal
                                    // values of the municipality type.
                                    int id = getPid(kommunenummer, toolOptions.MunicipalityCode);
                                    if (id > -1)
                                    {
                                        Core.QuadriEnumAttribute attribute = set.EnsureAttribute(kommunenummer) as Core.QuadriEnumAttribute;
                                        Core.QuadriEnumValue enumValue = null;

                                        Core.QuadriModel activeMetaModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as Core.QuadriModel;
                                        Cyvovo.Beldalio.Core.QuadriMetaModel metaModel = new Cyvovo.Beldalio.Core.QuadriMetaModel(activeMetaModel);
                                        Core.QuadriAttributeType attributeType = metaModel.AttributeTypes.Find(kommunenummer);

                                        if (attributeType != null)
                                        {
                                            ReadOnlyCollection<Core.QuadriEnumValue> enumValues = attributeType.LegalValues;

                                            foreach (Core.QuadriEnumValue val in enumValues)
                                            {
                                                if (val.Id == id)
                                                    enumValue = val;
                                            }
                                        }
                                        attribute.SetValue(enumValue);
                                    }
                                }
                                else if (set.ContainsAttribute(kommunenummer))
                                {
                                    set.DeleteAttribute(kommunenummer);
                                }

                                Core.QuadriBaseAttribute baseAttribute;

                                //Plan av type RP, KP eller RU
                                baseAttribute = set.EnsureAttribute(planidentifikasjon);
                                // Unlike the codes above, the plan id is written without any null
                                // or empty check on toolOptions.PlanId.
                                baseAttribute.SetValue(toolOptions.PlanId);
                            }
                        }

                        #region Vertikalniv

                        // KP areas are not in this list, so they never receive a vertical level
                        // here.
                        if (feature.FeatureTypeId == RbAreaId ||
                            feature.FeatureTypeId == RpAreaId ||
                            feature.FeatureTypeId == RbJuridiskLinjeId ||
                            feature.FeatureTypeId == RpJuridiskLinjeId)
                        {
                            // Vertical level is only updated on features that already carry it; it
                            // is never added to other features.
                            if (feature.Attributes.ContainsAttribute(verticalLevel))
                            {
                                // A null or empty Medium leaves the existing vertical level
                                // unchanged.
                                if (toolOptions.Medium != null && toolOptions.Medium.Length > 0)
                                {
                                    //vert nivå
                                    int id = getPid(verticalLevel, toolOptions.Medium);

                                    // When the medium text has no matching legal value, the
                                    // attribute is deleted rather than kept with its old value.
                                    if (id > -1)
                                    {
                                        Core.QuadriBaseAttribute baseAttribute = feature.Attributes.EnsureAttribute(verticalLevel);
                                        baseAttribute.SetValue(id);
                                    }
                                    else if (feature.Attributes.ContainsAttribute(verticalLevel))
                                        feature.Attributes.DeleteAttribute(verticalLevel);

                                }

                            }

                        }
                        #endregion

                    }
                }
            }

            // At most one warning is logged per SetAttributes call, whatever the count.
            if (attributeSetCount > 0)
                Cyvovo.Core.Application.ApplicationBase.GetUserLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType ).Warn( "Could not find attribute for PID " + areaPlanId );
        }


        /// <summary>
        /// Finds the enum value id for a code among the legal values of the given attribute type,
        /// building a fresh meta model from the active model on each call. Country codes are
        /// compared as exact strings. All other codes go through Convert.ToInt32 on both sides, so
        /// leading zeros don't matter: "0123" and 123 both compare as "123". Returns the first
        /// matching id, or -1 when the type or a match isn't found.
        /// </summary>
        private int getPid(int attributeTypePid, string enumValue)
        {
            int id = -1;
            // For any PID other than country, non-numeric input throws FormatException here,
            // before any lookup.
            if ( attributeTypePid != landkode)
                enumValue = Convert.ToInt32(enumValue).ToString();

            Core.QuadriModel activeModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as Core.QuadriModel;
            Cyvovo.Beldalio.Core.QuadriMetaModel metaModel = new Cyvovo.Beldalio.Core.QuadriMetaModel(activeModel);
            Core.QuadriAttributeType attributeType = metaModel.AttributeTypes.Find(attributeTypePid);

            if (attributeType != null)
            {
                ReadOnlyCollection<Core.QuadriEnumValue> enumValues = attributeType.LegalValues;

                foreach (Core.QuadriEnumValue val in enumValues)
                {
                    string compareValue;
                    if( attributeTypePid == landkode )
                        compareValue = val.GetValue().ToString();
                    else
                        compareValue = Convert.ToInt32( val.GetValue() ).ToString();

                    if (compareValue == enumValue)
                        return val.Id;
                }
            }
            return id;
        }


        /// <summary>
        /// Stamps the given dates on one geometry per spatial attribute: the first point of a point
        /// set, the first curve of a curve set, and for design curves the first curve of the first
        /// curve set in both the horizontal and the vertical segments. Null dates are written too,
        /// which replaces any earlier values. Surfaces, solids, annotations and composites are
        /// matched but left unchanged.
        /// </summary>
        private void ProcessShapeAttributesForFeature(Core.QuadriFeatureItem feature,
                                         DateTime? firstDigitalizationDate,
                                         DateTime? updateDate)
        {
            Core.QuadriSpatialAttributeSet shapeSet = feature.SpatialAttributes;
            // The count is read once before the loop.
            int count = shapeSet.Count;
            for (int i = 0; i < count; i++)
            {
                Core.QuadriBaseSpatialAttribute shp = shapeSet.GetAttributeAt(i);

                Core.QuadriShapeAttributeSet s;

                // Every type branch ends in continue, so at most one branch runs for each spatial
                // attribute.
                if (shp is Core.QuadriPoint2DAttribute)
                {
                    Core.QuadriPoint2DAttribute pnt = shp as Core.QuadriPoint2DAttribute;
                    // Null or empty point sets are skipped without error; the same guard is used
                    // for the other point and curve sets.
                    if (pnt.Points == null || pnt.Points.Count < 1)
                        continue;
                    s = pnt.Points.GetPointAt(0).ShapeAttributes;
                    s.FirstCaptureDate = firstDigitalizationDate;
                    s.UpdatedDate = updateDate;
                    continue;
                }

                if (shp is Core.QuadriPoint3DAttribute)
                {
                    Core.QuadriPoint3DAttribute pnt = shp as Core.QuadriPoint3DAttribute;
                    if (pnt.Points == null || pnt.Points.Count < 1)
                        continue;
                    s = pnt.Points.GetPointAt(0).ShapeAttributes;
                    s.FirstCaptureDate = firstDigitalizationDate;
                    s.UpdatedDate = updateDate;
                    continue;
                }

                if (shp is Core.QuadriCurve2DAttribute)
                {
                    Core.QuadriCurve2DAttribute crv = shp as Core.QuadriCurve2DAttribute;
                    if (crv.Curves == null || crv.Curves.Count < 1)
                        continue;
                    s = crv.Curves.GetCurveAt(0).ShapeAttributes;
                    s.FirstCaptureDate = firstDigitalizationDate;
                    s.UpdatedDate = updateDate;
                    continue;
                }

                if (shp is Core.QuadriCurve3DAttribute)
                {
                    Core.QuadriCurve3DAttribute crv = shp as Core.QuadriCurve3DAttribute;
                    if (crv.Curves == null || crv.Curves.Count < 1)
                        continue;
                    s = crv.Curves.GetCurveAt(0).ShapeAttributes;
                    s.FirstCaptureDate = firstDigitalizationDate;
                    s.UpdatedDate = updateDate;
                    continue;
                }

                if (shp is Core.QuadriDesignCurve2DAttribute)
                {
                    Core.QuadriDesignCurve2DAttribute dcrv = shp as Core.QuadriDesignCurve2DAttribute;
                    // Horizontal and vertical segments are handled independently, and either may
                    // be null or empty.
                    Core.QuadriDesignCurveSegmentSet segements = dcrv.DesignCurve.HorizontalSegments;

                    if (segements != null && segements.Count > 0)
                    {
                        Core.QuadriCurveSet curveSet = segements.GetCurveSetAt(0);
                        // Only the first curve of the first curve set gets the dates; the
                        // remaining segments keep theirs.
                        Core.QuadriCurve crv = curveSet.GetCurveAt(0);
                        s = crv.ShapeAttributes;
                        s.FirstCaptureDate = firstDigitalizationDate;
                        s.UpdatedDate = updateDate;
                    }

                    segements = dcrv.DesignCurve.VerticalSegments;

                    if (segements != null && segements.Count > 0)
                    {
                        Core.QuadriCurveSet curveSet = segements.GetCurveSetAt(0);
                        Core.QuadriCurve crv = curveSet.GetCurveAt(0);
                        s = crv.ShapeAttributes;
                        s.FirstCaptureDate = firstDigitalizationDate;
                        s.UpdatedDate = updateDate;
                    }
                    continue;
                }

                if (shp is Core.QuadriDesignCurve3DAttribute)
                {
                    Core.QuadriDesignCurve3DAttribute dcrv = shp as Core.QuadriDesignCurve3DAttribute;
                    Core.QuadriDesignCurveSegmentSet segements = dcrv.DesignCurve.HorizontalSegments;

                    if (segements != null && segements.Count > 0)
                    {
                        Core.QuadriCurveSet curveSet = segements.GetCurveSetAt(0);
                        Core.QuadriCurve crv = curveSet.GetCurveAt(0);
                        s = crv.ShapeAttributes;
                        s.FirstCaptureDate = firstDigitalizationDate;
                        s.UpdatedDate = updateDate;
                    }

                    segements = dcrv.DesignCurve.VerticalSegments;

                    if (segements != null && segements.Count > 0)
                    {
                        Core.QuadriCurveSet curveSet = segements.GetCurveSetAt(0);
                        Core.QuadriCurve crv = curveSet.GetCurveAt(0);
                        s = crv.ShapeAttributes;
                        s.FirstCaptureDate = firstDigitalizationDate;
                        s.UpdatedDate = updateDate;
                    }
                    continue;
                }

                // This and the following geometry types are matched and passed over without
                // changes.
                if (shp is Core.QuadriSurface2DAttribute)
                {
                    Core.QuadriSurface2DAttribute srf = shp as Core.QuadriSurface2DAttribute;
                    continue;
                }

                if (shp is Core.QuadriSurface3DAttribute)
                {
                    Core.QuadriSurface3DAttribute srf = shp as Core.QuadriSurface3DAttribute;
                    continue;
                }

                if (shp is Core.QuadriMultiSurface2DAttribute)
                {
                    Core.QuadriMultiSurface2DAttribute srf = shp as Core.QuadriMultiSurface2DAttribute;
                    continue;
                }

                if (shp is Core.QuadriMultiSurface3DAttribute)
                {
                    Core.QuadriMultiSurface3DAttribute srf = shp as Core.QuadriMultiSurface3DAttribute;
                    continue;
                }

                if (shp is Core.QuadriSolidAttribute)
                {
                    Core.QuadriSolidAttribute sld = shp as Core.QuadriSolidAttribute;
                    continue;
                }

                if (shp is Core.QuadriAnnotationAttribute)
                {
                    Core.QuadriAnnotationAttribute ant = shp as Core.QuadriAnnotationAttribute;
                    continue;
                }

                if (shp is Core.QuadriCompositeAttribute)
                {
                    Core.QuadriCompositeAttribute comp = shp as Core.QuadriCompositeAttribute;
                    continue;
                }
            }//for shp count
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the land use planning options.
        /// </summary>
        public LandUsePlanningToolOptions Options
        {
            // The cast holds because the constructor passes a LandUsePlanningToolOptions to the
            // base.
            get { return (LandUsePlanningToolOptions)base.Options; }
        }
        #endregion

        #region Helper methods


        /// <summary>
        /// Initialize the tool options with the stored options from the serializer.
        /// </summary>
        /// <param name="taskSerializer">Task serializer containing stored options.</param>
        protected override void InitializeOptions(Core.TaskSerializerBase taskSerializer)
        {
            LandUsePlanningToolOptions toolOptions = this.Options;
            // The serializer must be a LandUsePlanningTaskSerializer; otherwise the direct cast
            // throws InvalidCastException before BeginUpdate is reached.
            Cyvovo.Beldalio.Core.IO.LandUsePlanningTaskSerializer planningSerializer = (Cyvovo.Beldalio.Core.IO.LandUsePlanningTaskSerializer)taskSerializer;

            // BeginUpdate and EndUpdate bracket the base initialization and all field copies, and
            // the finally makes EndUpdate run even if one of them throws.
            toolOptions.BeginUpdate();
            try
            {
                base.InitializeOptions(taskSerializer);

                toolOptions.PlanType = planningSerializer.PlanType;
                toolOptions.Standard = planningSerializer.Standard;
                toolOptions.PossiblePlanTypes = planningSerializer.PossiblePlanTypes;
                toolOptions.FirstDigitalizationDate = planningSerializer.AllInstancesDateOfDigitisation;
                toolOptions.UpdateDate = planningSerializer.AllInstancesDateOfUpdate;
                toolOptions.MeasuremenMethod = planningSerializer.AllInstancesMeasuringMethod;
                toolOptions.Accuracy = planningSerializer.AllInstancesAccuracy;
                toolOptions.Medium = planningSerializer.AllInstancesVerticalLevel;
                toolOptions.CountryCode = planningSerializer.AllInstancesCountry;
                toolOptions.CountyCode = planningSerializer.AllInstancesCounty;
                toolOptions.MunicipalityCode = planningSerializer.AllInstancesMunicipality;
                toolOptions.PlanId = planningSerializer.AllInstancesPlanId;
            }
            finally
            {
                toolOptions.EndUpdate();
            }
        }

        /// <summary>
        /// Store the current tool options in the serializer.
        /// </summary>
        /// <param name="serializer">Task serializer to store options in.</param>
        protected override void StoreOptions(Core.IO.DesignTaskSerializerBase serializer)
        {
            // The direct cast requires a LandUsePlanningTaskSerializer, as in InitializeOptions.
            var planningSerializer = (Cyvovo.Beldalio.Core.IO.LandUsePlanningTaskSerializer)serializer;
            LandUsePlanningToolOptions toolOptions = this.Options;

            base.StoreOptions(serializer);
            // In read mode, the current calculation-basis features, with the same fallback as
            // elsewhere, are stored as the result query of the last execution.
            if (this.Mode == Cyvovo.Core.Tools.ToolMode.Read)
            {
                var currentFeatures = CalculationBasisHandler.CalcBasisQueryTool.Options.CurrentFeatures ?? CalculationBasisHandler.CalcBasisQueryTool.Options.RunCurrentQuery(true);
                var features = currentFeatures ?? Enumerable.Empty<Core.QuadriFeatureItem>();
                var featureQuery = Core.QuadriFeatureQuery.CreateInstanceQuery(features);
                Helper.CurrentTaskDefinition.LastExecution.ResultQuery = featureQuery;
            }


            planningSerializer.PlanType = toolOptions.PlanType;
            planningSerializer.Standard = toolOptions.Standard;
            // When a plan type is chosen, the possible plan types are narrowed to a one-item list
            // holding it; with a null or empty plan type the option list is stored as is.
            planningSerializer.PossiblePlanTypes = string.IsNullOrEmpty(toolOptions.PlanType)
                                                       ? toolOptions.PossiblePlanTypes
                                                       : new List<string>(new string[] { toolOptions.PlanType });
            planningSerializer.AllInstancesDateOfDigitisation = toolOptions.FirstDigitalizationDate;
            planningSerializer.AllInstancesDateOfUpdate = toolOptions.UpdateDate;
            planningSerializer.AllInstancesMeasuringMethod = toolOptions.MeasuremenMethod;
            planningSerializer.AllInstancesAccuracy = toolOptions.Accuracy;
            planningSerializer.AllInstancesVerticalLevel = toolOptions.Medium;
            planningSerializer.AllInstancesCountry = toolOptions.CountryCode;
            planningSerializer.AllInstancesCounty = toolOptions.CountyCode;
            planningSerializer.AllInstancesMunicipality = toolOptions.MunicipalityCode;
            planningSerializer.AllInstancesPlanId = toolOptions.PlanId;
        }

        /// <summary>
        /// Create a task serializer initialized with the global options.
        /// </summary>
        /// <returns>A new task serializer for this tool.</returns>
        protected override Core.TaskSerializerBase CreateTaskSerializer()
        {
            // This is the serializer type that InitializeOptions and StoreOptions cast to.
            return new Cyvovo.Beldalio.Core.IO.LandUsePlanningTaskSerializer();
        }


        protected override bool IsCalculationBasisProcessBased()
        {
            return false;
        }
        #endregion

        #region Private declarations
        /// <summary>
        /// Static class logger named after the declaring type; SetAttributes writes its warning
        /// through the user logger instead.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
        #endregion
    }
}
