/*
 * Holds a table of 41 named material colors, plus a general Color, a geometry choice and
 * spatial-attribute info, and moves the material colors between instances, XML and defaults. The
 * constructor calls Reset, so each new instance starts from the fixed default palette. Assign
 * copies the 41 material colors from another instance of the same type after the base class copies
 * its shared part. WriteToXML emits each material color under a name equal to its property name,
 * and ReadFromXML matches child node names against those same strings, so the two methods must
 * stay in step. Color, GeometryToUse and SpatialAttributesToUseInfo are hidden from property
 * browsing and are not touched by this class's Assign, Reset or XML methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Each override first calls the matching common base method (AssignCommon, ResetCommon,
    /// WriteToXMLCommon, ReadFromXMLCommon) and then handles this class's own 41 material colors.
    /// Adding a material color means changing six places together: a field, a property with its
    /// LocalizableDisplayName key, Assign, Reset, WriteToXML and the name chain in ReadFromXML. If
    /// any one is skipped, that color is left unreset, uncopied or lost across a save and load.
    /// </summary>
    public class GeoSuiteColorsPerLayerDrawingAttributes : DrawingAttrsBase
    {
        // The name of this file used for localization.
        // Maps to a dll in the root folder
        const string ASSEMBLY = "Novapoint.Core.UI.GeoSuiteRenderHandlers";

        // Base name of the lodalization files
        const string RESOURCEFILE = "Cyvovo.Novapoint.Core.UI.GeoSuiteResources";

        /// <summary>
        /// Backing fields for the material color properties, one per property. Inside this class
        /// each one is written only through its property setter, and Reset gives all 41 a value
        /// during construction.
        /// </summary>
        Color clayColor;
        Color cohesiveColor;
        Color quickClayColor;
        Color siltColor;
        Color letColor;
        Color saColor;
        Color grColor;
        Color stColor;
        Color mnColor;
        Color frColor;
        Color gyColor;
        Color muColor;
        Color tColor;
        Color topSoilColor;
        Color organicColor;
        Color bColor;
        Color coalColor;
        Color siMnColor;
        Color leMnColor;
        Color blMnColor;
        Color stMnColor;
        Color grMnColor;
        Color saMnColor;
        Color csColor;
        Color dyColor;
        Color gyLeColor;
        Color fColor;
        Color skColor;
        Color skgrColor;
        Color sksaColor;
        Color suColor;
        Color tlColor;
        Color tmColor;
        Color thColor;
        Color vxColor;
        Color brColor;
        Color blColor;
        Color soilColor;
        Color belBlColor;
        Color unknownColor;
        Color notSetColor;
        /// <summary>
        /// Backing field for Color. No method in this class writes it except the Color setter, so
        /// until a caller sets Color it holds default(Color), whose alpha, red, green and blue are
        /// all zero.
        /// </summary>
        Color colorValue;
        /// <summary>
        /// Backing field for GeometryToUse, typed as the Enum base class so any enum value fits. It
        /// starts null and is never written by Reset, Assign or the XML methods.
        /// </summary>
        Enum geometryToUse;
        /// <summary>
        /// Backing field for SpatialAttributesToUseInfo. It changes only through its property and
        /// is left as is by Reset, Assign and the XML methods.
        /// </summary>
        SpatialAttributesToUse spatialAttributesToUseInfo;
        /// <summary>
        /// Backing field for Dirty. It starts false, and ReadFromXML is the only method in this
        /// class that writes it, always with true.
        /// </summary>
        bool dirty;

        /// <summary>
        /// Builds a fully populated instance by calling Reset, so the material colors hold the
        /// default palette rather than default(Color) before any Assign or ReadFromXML runs.
        /// </summary>
        public GeoSuiteColorsPerLayerDrawingAttributes()
        {
            Reset();
        }

        /// <summary>
        /// Copies settings from another drawing-attributes object. AssignCommon always copies the
        /// shared part. The 41 material colors are copied only when source is a
        /// GeoSuiteColorsPerLayerDrawingAttributes or a subclass of it; otherwise they keep their
        /// current values. Color, GeometryToUse, SpatialAttributesToUseInfo and Dirty are not
        /// copied here, so a caller that needs them on the target has to set them separately.
        /// </summary>
        public override void Assign(DrawingAttributes source)
        {
            // The common part is copied first and without any condition, so a source of another
            // DrawingAttributes type still updates the base settings.
            base.AssignCommon(source);

            // The as cast gives null when source is some other DrawingAttributes type, and also
            // when source is null if AssignCommon returned normally. The check below makes the
            // colors a no-op in both cases.
            var a = source as GeoSuiteColorsPerLayerDrawingAttributes;
            if (null != a)
            {
                // Each copy goes through the property setters. System.Drawing.Color is a value
                // type, so the target gets its own value and later edits to either object do not
                // affect the other.
                Clay = a.Clay;
                Cohesive = a.Cohesive;
                QuickClay = a.QuickClay;
                Silt = a.Silt;
                Let = a.Let;
                Sa = a.Sa;
                Gr = a.Gr;
                St = a.St;
                Mn = a.Mn;
                Fr = a.Fr;
                Gy = a.Gy;
                Mu = a.Mu;
                T = a.T;
                TopSoil = a.TopSoil;
                Organic = a.Organic;
                B = a.B;
                Coal = a.Coal;
                SiMn = a.SiMn;
                LeMn = a.LeMn;
                BlMn = a.BlMn;
                StMn = a.StMn;
                GrMn = a.GrMn;
                SaMn = a.SaMn;
                Cs = a.Cs;
                Dy = a.Dy;
                GyLe = a.GyLe;
                F = a.F;
                Sk = a.Sk;
                Skgr = a.Skgr;
                Sksa = a.Sksa;
                Su = a.Su;
                Tl = a.Tl;
                Tm = a.Tm;
                Th = a.Th;
                Vx = a.Vx;
                Br = a.Br;
                Bl = a.Bl;
                // BelBl is copied before Soil, although the fields are declared the other way
                // round. The order has no effect because each line copies an independent value.
                BelBl = a.BelBl;
                Soil = a.Soil;
                Unknown = a.Unknown;
                NotSet = a.NotSet;
            }
        }

        /// <summary>
        /// Restores the default palette. ResetCommon resets the shared settings, then each material
        /// color gets a fixed opaque RGB value. Several materials share a default value, so in the
        /// default palette the color alone does not tell those materials apart. Reset does not
        /// touch Color, GeometryToUse, SpatialAttributesToUseInfo or Dirty.
        /// </summary>
        public override void Reset()
        {
            // The common step runs first, the same order that Assign, WriteToXML and ReadFromXML
            // use for their common step.
            base.ResetCommon();

            Color color = Color;
            // Color.FromArgb with three arguments sets alpha to 255, so every default here is
            // fully opaque. For example, FromArgb(255, 255, 0) gives A=255, R=255, G=255, B=0.
            // Clay and Cohesive both start from this value.
            color = Color.FromArgb(255, 255, 0);
            Clay = color;

            color = Color;
            color = Color.FromArgb(255, 255, 0);
            Cohesive = color;

            color = Color;
            // QuickClay and Silt both default to red, green and blue 0.
            color = Color.FromArgb(0, 0, 0);
            QuickClay = color;

            color = Color;
            color = Color.FromArgb(0, 0, 0);
            Silt = color;

            color = Color;
            // Let is the only material that defaults to 189, 141, 0.
            color = Color.FromArgb(189, 141, 0);
            Let = color;

            color = Color;
            // Sa is the only material that defaults to 63, 255, 0.
            color = Color.FromArgb(63, 255, 0);
            Sa = color;

            color = Color;
            // Gr, St and Mn share 0, 189, 0 by default.
            color = Color.FromArgb(0, 189, 0);
            Gr = color;

            color = Color;
            color = Color.FromArgb(0, 189, 0);
            St = color;

            color = Color;
            color = Color.FromArgb(0, 189, 0);
            Mn = color;

            color = Color;
            // Fr alone defaults to 0, 129, 31.
            color = Color.FromArgb(0, 129, 31);
            Fr = color;

            color = Color;
            // Gy, Mu, T, TopSoil and Coal all share 129, 64, 0. Organic, set just after TopSoil,
            // differs with 153, 102, 0.
            color = Color.FromArgb(129, 64, 0);
            Gy = color;

            color = Color;
            color = Color.FromArgb(129, 64, 0);
            Mu = color;

            color = Color;
            color = Color.FromArgb(129, 64, 0);
            T = color;

            color = Color;
            color = Color.FromArgb(129, 64, 0);
            TopSoil = color;

            color = Color;
            color = Color.FromArgb(153, 102, 0);
            Organic = color;

            color = Color;
            // B alone defaults to 255, 0, 0.
            color = Color.FromArgb(255, 0, 0);
            B = color;

            color = Color;
            color = Color.FromArgb(129, 64, 0);
            Coal = color;

            color = Color;
            // From SiMn through Br, nineteen materials in a row all default to 150, 150, 150. Each
            // has its own field, so changing one of them later does not change the others.
            color = Color.FromArgb(150, 150, 150);
            SiMn = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            LeMn = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            BlMn = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            StMn = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            GrMn = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            SaMn = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Cs = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Dy = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            GyLe = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            F = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Sk = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Skgr = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Sksa = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Su = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Tl = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Tm = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Th = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Vx = color;

            color = Color;
            color = Color.FromArgb(150, 150, 150);
            Br = color;

            color = Color;
            // Bl, BelBl and Soil share 0, 255, 255.
            color = Color.FromArgb(0, 255, 255);
            Bl = color;

            color = Color;
            color = Color.FromArgb(0, 255, 255);
            BelBl = color;

            color = Color;
            color = Color.FromArgb(0, 255, 255);
            Soil = color;

            color = Color;
            // Unknown and NotSet close the list with the same 50, 50, 50, so in the default
            // palette the two look the same.
            color = Color.FromArgb(50, 50, 50);
            Unknown = color;

            color = Color;
            color = Color.FromArgb(50, 50, 50);
            NotSet = color;
        }

        /// <summary>
        /// Writes the common settings, then the 41 material colors, each through WriteColor with a
        /// name string equal to the property name. ReadFromXML compares child node names against
        /// exactly these strings, so renaming a string here without the same change there drops
        /// that color on load. Color, GeometryToUse, SpatialAttributesToUseInfo and Dirty are not
        /// written, so they do not survive a save and load through these methods.
        /// </summary>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            // Common data is written before the colors. ReadFromXML hands the whole node to
            // ReadFromXMLCommon and then scans every child, so where the colors sit relative to
            // the common data does not matter to this class's reader.
            base.WriteToXMLCommon(xmlWriter);

            Color color = Clay;
            // The names are case-sensitive on the way back in, because ReadFromXML uses
            // string.Equals, which compares ordinally. A child named clay, for example, would not
            // be recognized.
            WriteColor(xmlWriter, "Clay", color);

            color = Cohesive;
            WriteColor(xmlWriter, "Cohesive", color);

            color = QuickClay;
            WriteColor(xmlWriter, "QuickClay", color);

            color = Silt;
            WriteColor(xmlWriter, "Silt", color);

            color = Let;
            WriteColor(xmlWriter, "Let", color);

            color = Sa;
            WriteColor(xmlWriter, "Sa", color);

            color = Gr;
            WriteColor(xmlWriter, "Gr", color);

            color = St;
            WriteColor(xmlWriter, "St", color);

            color = Mn;
            WriteColor(xmlWriter, "Mn", color);

            color = Fr;
            WriteColor(xmlWriter, "Fr", color);

            color = Gy;
            WriteColor(xmlWriter, "Gy", color);

            color = Mu;
            WriteColor(xmlWriter, "Mu", color);

            // Single-letter names such as T, B and F work because the reader compares whole
            // strings, so T never matches TopSoil, Tl, Tm or Th.
            color = T;
            WriteColor(xmlWriter, "T", color);

            color = TopSoil;
            WriteColor(xmlWriter, "TopSoil", color);

            color = Organic;
            WriteColor(xmlWriter, "Organic", color);

            color = B;
            WriteColor(xmlWriter, "B", color);

            color = Coal;
            WriteColor(xmlWriter, "Coal", color);

            color = SiMn;
            // Names ending in Mn are separate names from their short counterparts. SiMn and Mn,
            // for example, are written and read as two independent entries.
            WriteColor(xmlWriter, "SiMn", color);

            color = LeMn;
            WriteColor(xmlWriter, "LeMn", color);

            color = BlMn;
            WriteColor(xmlWriter, "BlMn", color);

            color = StMn;
            WriteColor(xmlWriter, "StMn", color);

            color = GrMn;
            WriteColor(xmlWriter, "GrMn", color);

            color = SaMn;
            WriteColor(xmlWriter, "SaMn", color);

            color = Cs;
            WriteColor(xmlWriter, "Cs", color);

            color = Dy;
            WriteColor(xmlWriter, "Dy", color);

            color = GyLe;
            WriteColor(xmlWriter, "GyLe", color);

            color = F;
            WriteColor(xmlWriter, "F", color);

            color = Sk;
            WriteColor(xmlWriter, "Sk", color);

            color = Skgr;
            WriteColor(xmlWriter, "Skgr", color);

            color = Sksa;
            WriteColor(xmlWriter, "Sksa", color);

            color = Su;
            WriteColor(xmlWriter, "Su", color);

            color = Tl;
            WriteColor(xmlWriter, "Tl", color);

            color = Tm;
            WriteColor(xmlWriter, "Tm", color);

            color = Th;
            WriteColor(xmlWriter, "Th", color);

            color = Vx;
            WriteColor(xmlWriter, "Vx", color);

            color = Br;
            WriteColor(xmlWriter, "Br", color);

            // The write order Bl, BelBl, Soil matches Reset and Assign. The reader accepts the
            // children in any order.
            color = Bl;
            WriteColor(xmlWriter, "Bl", color);

            color = BelBl;
            WriteColor(xmlWriter, "BelBl", color);

            color = Soil;
            WriteColor(xmlWriter, "Soil", color);

            color = Unknown;
            WriteColor(xmlWriter, "Unknown", color);

            color = NotSet;
            // NotSet is written last, and nothing in this class writes anything after it.
            WriteColor(xmlWriter, "NotSet", color);
        }

        /// <summary>
        /// Loads settings from a node. It marks the object dirty, lets ReadFromXMLCommon read the
        /// common part, then walks the node's direct children. For each child whose Name equals one
        /// of the 41 color names, it replaces that property with ReadColor's result. A color with
        /// no matching child keeps what it held before the call (the Reset defaults for a new
        /// instance), so a partial file loads without losing the rest. Unrecognized children are
        /// skipped silently.
        /// </summary>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            // Dirty is set before anything is parsed, so it is already true if a later step throws
            // and the colors are left partly updated.
            Dirty = true;
            base.ReadFromXMLCommon(xmlNode);
            // Only direct children are visited; nested elements are not searched. ChildNodes also
            // holds text, whitespace and comment nodes, whose Name values such as #text and
            // #comment match none of the color names and so fall through untouched.
            foreach (XmlNode xmlNode2 in xmlNode.ChildNodes)
            {
                // Name is the qualified name, so a prefixed element such as x:Clay would not
                // match. The comparisons below are ordinal and case-sensitive.
                string name = xmlNode2.Name;
                // The else-if chain tries the names in the same order as WriteToXML and stops at
                // the first hit. Clay matches on the first test, while NotSet needs all 41 tests,
                // and an unknown name also costs 41 tests before it is ignored.
                if (name.Equals("Clay"))
                {
                    // If a name appears more than once, each occurrence calls ReadColor and the
                    // last one wins, because every match simply overwrites the property.
                    Color color = ReadColor(xmlNode2);
                    Clay = color;
                }
                else
                {
                    if (name.Equals("Cohesive"))
                    {
                        Color color = ReadColor(xmlNode2);
                        Cohesive = color;
                    }
                    else
                    {
                        if (name.Equals("QuickClay"))
                        {
                            Color color = ReadColor(xmlNode2);
                            QuickClay = color;
                        }
                        else
                        {
                            if (name.Equals("Silt"))
                            {
                                Color color = ReadColor(xmlNode2);
                                Silt = color;
                            }
                            else
                            {
                                if (name.Equals("Let"))
                                {
                                    Color color = ReadColor(xmlNode2);
                                    Let = color;
                                }
                                else
                                {
                                    if (name.Equals("Sa"))
                                    {
                                        Color color = ReadColor(xmlNode2);
                                        Sa = color;
                                    }
                                    else
                                    {
                                        if (name.Equals("Gr"))
                                        {
                                            Color color = ReadColor(xmlNode2);
                                            Gr = color;
                                        }
                                        else
                                        {
                                            if (name.Equals("St"))
                                            {
                                                Color color = ReadColor(xmlNode2);
                                                St = color;
                                            }
                                            else
                                            {
                                                if (name.Equals("Mn"))
                                                {
                                                    Color color = ReadColor(xmlNode2);
                                                    Mn = color;
                                                }
                                                else
                                                {
                                                    if (name.Equals("Fr"))
                                                    {
                                                        Color color = ReadColor(xmlNode2);
                                                        Fr = color;
                                                    }
                                                    else
                                                    {
                                                        if (name.Equals("Gy"))
                                                        {
                                                            Color color = ReadColor(xmlNode2);
                                                            Gy = color;
                                                        }
                                                        else
                                                        {
                                                            if (name.Equals("Mu"))
                                                            {
                                                                Color color = ReadColor(xmlNode2);
                                                                Mu = color;
                                                            }
                                                            else
                                                            {
                                                                // Whole-string comparison keeps short names apart. A
                                                                // TopSoil child fails this test and is matched only
                                                                // by the TopSoil branch below.
                                                                if (name.Equals("T"))
                                                                {
                                                                    Color color = ReadColor(xmlNode2);
                                                                    T = color;
                                                                }
                                                                else
                                                                {
                                                                    if (name.Equals("TopSoil"))
                                                                    {
                                                                        Color color = ReadColor(xmlNode2);
                                                                        TopSoil = color;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (name.Equals("Organic"))
                                                                        {
                                                                            Color color = ReadColor(xmlNode2);
                                                                            Organic = color;
                                                                        }
                                                                        else
                                                                        {
                                                                            // B matches only an exact B, not Bl, BelBl or BlMn,
                                                                            // which each have their own branch further down.
                                                                            if (name.Equals("B"))
                                                                            {
                                                                                Color color = ReadColor(xmlNode2);
                                                                                B = color;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (name.Equals("Coal"))
                                                                                {
                                                                                    Color color = ReadColor(xmlNode2);
                                                                                    Coal = color;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The Mn-suffixed names are different strings from
                                                                                    // Mn itself, so SiMn, LeMn and the rest never land
                                                                                    // on the Mn branch earlier in the chain.
                                                                                    if (name.Equals("SiMn"))
                                                                                    {
                                                                                        Color color = ReadColor(xmlNode2);
                                                                                        SiMn = color;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (name.Equals("LeMn"))
                                                                                        {
                                                                                            Color color = ReadColor(xmlNode2);
                                                                                            LeMn = color;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (name.Equals("BlMn"))
                                                                                            {
                                                                                                Color color = ReadColor(xmlNode2);
                                                                                                BlMn = color;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (name.Equals("StMn"))
                                                                                                {
                                                                                                    Color color = ReadColor(xmlNode2);
                                                                                                    StMn = color;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (name.Equals("GrMn"))
                                                                                                    {
                                                                                                        Color color = ReadColor(xmlNode2);
                                                                                                        GrMn = color;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (name.Equals("SaMn"))
                                                                                                        {
                                                                                                            Color color = ReadColor(xmlNode2);
                                                                                                            SaMn = color;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (name.Equals("Cs"))
                                                                                                            {
                                                                                                                Color color = ReadColor(xmlNode2);
                                                                                                                Cs = color;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (name.Equals("Dy"))
                                                                                                                {
                                                                                                                    Color color = ReadColor(xmlNode2);
                                                                                                                    Dy = color;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (name.Equals("GyLe"))
                                                                                                                    {
                                                                                                                        Color color = ReadColor(xmlNode2);
                                                                                                                        GyLe = color;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // An F child already failed the Fr test above and
                                                                                                                        // reaches this exact match.
                                                                                                                        if (name.Equals("F"))
                                                                                                                        {
                                                                                                                            Color color = ReadColor(xmlNode2);
                                                                                                                            F = color;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // Sk, Skgr and Sksa are three independent names. A
                                                                                                                            // Skgr child fails this test and matches on the next
                                                                                                                            // one.
                                                                                                                            if (name.Equals("Sk"))
                                                                                                                            {
                                                                                                                                Color color = ReadColor(xmlNode2);
                                                                                                                                Sk = color;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (name.Equals("Skgr"))
                                                                                                                                {
                                                                                                                                    Color color = ReadColor(xmlNode2);
                                                                                                                                    Skgr = color;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (name.Equals("Sksa"))
                                                                                                                                    {
                                                                                                                                        Color color = ReadColor(xmlNode2);
                                                                                                                                        Sksa = color;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (name.Equals("Su"))
                                                                                                                                        {
                                                                                                                                            Color color = ReadColor(xmlNode2);
                                                                                                                                            Su = color;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if (name.Equals("Tl"))
                                                                                                                                            {
                                                                                                                                                Color color = ReadColor(xmlNode2);
                                                                                                                                                Tl = color;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if (name.Equals("Tm"))
                                                                                                                                                {
                                                                                                                                                    Color color = ReadColor(xmlNode2);
                                                                                                                                                    Tm = color;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (name.Equals("Th"))
                                                                                                                                                    {
                                                                                                                                                        Color color = ReadColor(xmlNode2);
                                                                                                                                                        Th = color;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if (name.Equals("Vx"))
                                                                                                                                                        {
                                                                                                                                                            Color color = ReadColor(xmlNode2);
                                                                                                                                                            Vx = color;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if (name.Equals("Br"))
                                                                                                                                                            {
                                                                                                                                                                Color color = ReadColor(xmlNode2);
                                                                                                                                                                Br = color;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                // Bl is tested before BelBl and Soil. The order does
                                                                                                                                                                // not affect the result, because each test is an
                                                                                                                                                                // exact match.
                                                                                                                                                                if (name.Equals("Bl"))
                                                                                                                                                                {
                                                                                                                                                                    Color color = ReadColor(xmlNode2);
                                                                                                                                                                    Bl = color;
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    if (name.Equals("BelBl"))
                                                                                                                                                                    {
                                                                                                                                                                        Color color = ReadColor(xmlNode2);
                                                                                                                                                                        BelBl = color;
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        if (name.Equals("Soil"))
                                                                                                                                                                        {
                                                                                                                                                                            Color color = ReadColor(xmlNode2);
                                                                                                                                                                            Soil = color;
                                                                                                                                                                        }
                                                                                                                                                                        else
                                                                                                                                                                        {
                                                                                                                                                                            if (name.Equals("Unknown"))
                                                                                                                                                                            {
                                                                                                                                                                                Color color = ReadColor(xmlNode2);
                                                                                                                                                                                Unknown = color;
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                            {
                                                                                                                                                                                // The chain ends without an else, so a child that
                                                                                                                                                                                // matches none of the names is ignored and reading
                                                                                                                                                                                // continues with the next sibling.
                                                                                                                                                                                if (name.Equals("NotSet"))
                                                                                                                                                                                {
                                                                                                                                                                                    Color color = ReadColor(xmlNode2);
                                                                                                                                                                                    NotSet = color;
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the thumbnail as one horizontal line, 2 pixels wide, in the general Color rather
        /// than in any material color, so the preview does not change with the palette. The end
        /// points are fixed, so the line falls fully inside the drawing surface only when that
        /// surface is at least 25 pixels wide and 22 high.
        /// </summary>
        public override void PaintThumbnail(Graphics graphics)
        {
            // Color is read on every call, so a change to Color shows on the next repaint. If
            // Color was never set, the pen gets default(Color), whose alpha of zero makes the line
            // invisible.
            Pen pen = new Pen(Color, 2f);
            // Both end points share y = 21, which makes the line horizontal, and x runs from 0 to
            // 24.
            Point point = new Point(0, 21);
            Point point2 = new Point(24, 21);
            // DrawLine applies the Graphics object's current transform and clip, so the same
            // coordinates land elsewhere if the caller has moved the origin.
            graphics.DrawLine(pen, point, point2);
        }

        /// <summary>
        /// Color for the entry whose display text comes from resource key MaterialDisplayName_Clay,
        /// looked up through the ASSEMBLY and RESOURCEFILE constants. It defaults to 255, 255, 0,
        /// is stored under the XML name Clay, and is the first name ReadFromXML tests.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Clay", ASSEMBLY, RESOURCEFILE)]
        public Color Clay
        {
            get
            {
                return clayColor;
            }
            // The setter stores the value with no check and no change notification, and it does
            // not set Dirty. The same holds for every property in this class.
            set
            {
                clayColor = value;
            }
        }

        /// <summary>
        /// Shares the Reset default 255, 255, 0 with Clay but has its own field, so changing one
        /// never changes the other. Saved and read under the name Cohesive.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Cohesive", ASSEMBLY, RESOURCEFILE)]
        public Color Cohesive
        {
            get
            {
                return cohesiveColor;
            }
            set
            {
                cohesiveColor = value;
            }
        }

        /// <summary>
        /// Its display-name key is MaterialDisplayName_kLe rather than one built from the property
        /// name, so look up that key in the resources. The XML name is still QuickClay, and the
        /// default is 0, 0, 0.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_kLe", ASSEMBLY, RESOURCEFILE)]
        public Color QuickClay
        {
            get
            {
                return quickClayColor;
            }
            set
            {
                quickClayColor = value;
            }
        }

        /// <summary>
        /// Defaults to 0, 0, 0 like QuickClay. Saved and read back under the name Silt.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Silt", ASSEMBLY, RESOURCEFILE)]
        public Color Silt
        {
            get
            {
                return siltColor;
            }
            set
            {
                siltColor = value;
            }
        }

        /// <summary>
        /// Defaults to 189, 141, 0, a value no other material uses. XML name Let.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Let", ASSEMBLY, RESOURCEFILE)]
        public Color Let
        {
            get
            {
                return letColor;
            }
            set
            {
                letColor = value;
            }
        }

        /// <summary>
        /// Defaults to 63, 255, 0, with XML name Sa. SaMn is a separate property with its own field
        /// and default.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Sa", ASSEMBLY, RESOURCEFILE)]
        public Color Sa
        {
            get
            {
                return saColor;
            }
            set
            {
                saColor = value;
            }
        }

        /// <summary>
        /// Defaults to 0, 189, 0, shared with St and Mn. XML name Gr, distinct from GrMn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Gr", ASSEMBLY, RESOURCEFILE)]
        public Color Gr
        {
            get
            {
                return grColor;
            }
            set
            {
                grColor = value;
            }
        }

        /// <summary>
        /// Shares 0, 189, 0 with Gr and Mn. XML name St; it is tested before StMn in ReadFromXML
        /// but never confused with it, because the match is exact.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_St", ASSEMBLY, RESOURCEFILE)]
        public Color St
        {
            get
            {
                return stColor;
            }
            set
            {
                stColor = value;
            }
        }

        /// <summary>
        /// Third member of the 0, 189, 0 group. XML name Mn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Mn", ASSEMBLY, RESOURCEFILE)]
        public Color Mn
        {
            get
            {
                return mnColor;
            }
            set
            {
                mnColor = value;
            }
        }

        /// <summary>
        /// Defaults to 0, 129, 31. XML name Fr.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Fr", ASSEMBLY, RESOURCEFILE)]
        public Color Fr
        {
            get
            {
                return frColor;
            }
            set
            {
                frColor = value;
            }
        }

        /// <summary>
        /// Defaults to 129, 64, 0, the value shared by five materials. XML name Gy, separate from
        /// GyLe.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Gy", ASSEMBLY, RESOURCEFILE)]
        public Color Gy
        {
            get
            {
                return gyColor;
            }
            set
            {
                gyColor = value;
            }
        }

        /// <summary>
        /// Defaults to 129, 64, 0. XML name Mu.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Mu", ASSEMBLY, RESOURCEFILE)]
        public Color Mu
        {
            get
            {
                return muColor;
            }
            set
            {
                muColor = value;
            }
        }

        /// <summary>
        /// Single-letter property whose XML name is just T, with display text from
        /// MaterialDisplayName_T. It defaults to 129, 64, 0.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_T", ASSEMBLY, RESOURCEFILE)]
        public Color T
        {
            get
            {
                return tColor;
            }
            set
            {
                tColor = value;
            }
        }

        /// <summary>
        /// Defaults to 129, 64, 0. XML name TopSoil, matched in ReadFromXML only after the T test
        /// has failed.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_TopSoil", ASSEMBLY, RESOURCEFILE)]
        public Color TopSoil
        {
            get
            {
                return topSoilColor;
            }
            set
            {
                topSoilColor = value;
            }
        }

        /// <summary>
        /// Defaults to 153, 102, 0, unlike the 129, 64, 0 group around it. XML name Organic.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Organic", ASSEMBLY, RESOURCEFILE)]
        public Color Organic
        {
            get
            {
                return organicColor;
            }
            set
            {
                organicColor = value;
            }
        }

        /// <summary>
        /// Single-letter property with XML name B. It defaults to 255, 0, 0, the only material with
        /// that default.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_B", ASSEMBLY, RESOURCEFILE)]
        public Color B
        {
            get
            {
                return bColor;
            }
            set
            {
                bColor = value;
            }
        }
        /// <summary>
        /// Defaults to 129, 64, 0 like Gy, Mu, T and TopSoil. XML name Coal.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Coal", ASSEMBLY, RESOURCEFILE)]
        public Color Coal
        {
            get
            {
                return coalColor;
            }
            set
            {
                coalColor = value;
            }
        }
        /// <summary>
        /// First of the nineteen materials whose default is 150, 150, 150. XML name SiMn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_SiMn", ASSEMBLY, RESOURCEFILE)]
        public Color SiMn
        {
            get
            {
                return siMnColor;
            }
            set
            {
                siMnColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name LeMn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_LeMn", ASSEMBLY, RESOURCEFILE)]
        public Color LeMn
        {
            get
            {
                return leMnColor;
            }
            set
            {
                leMnColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150, while Bl and BelBl default to 0, 255, 255. XML name BlMn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_BlMn", ASSEMBLY, RESOURCEFILE)]
        public Color BlMn
        {
            get
            {
                return blMnColor;
            }
            set
            {
                blMnColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150, unlike St. XML name StMn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_StMn", ASSEMBLY, RESOURCEFILE)]
        public Color StMn
        {
            get
            {
                return stMnColor;
            }
            set
            {
                stMnColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150, unlike Gr. XML name GrMn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_GrMn", ASSEMBLY, RESOURCEFILE)]
        public Color GrMn
        {
            get
            {
                return grMnColor;
            }
            set
            {
                grMnColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150, unlike Sa. XML name SaMn, the last of the names ending in Mn.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_SaMn", ASSEMBLY, RESOURCEFILE)]
        public Color SaMn
        {
            get
            {
                return saMnColor;
            }
            set
            {
                saMnColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Cs.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Cs", ASSEMBLY, RESOURCEFILE)]
        public Color Cs
        {
            get
            {
                return csColor;
            }
            set
            {
                csColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Dy.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Dy", ASSEMBLY, RESOURCEFILE)]
        public Color Dy
        {
            get
            {
                return dyColor;
            }
            set
            {
                dyColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150, while Gy defaults to 129, 64, 0. XML name GyLe.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_GyLe", ASSEMBLY, RESOURCEFILE)]
        public Color GyLe
        {
            get
            {
                return gyLeColor;
            }
            set
            {
                gyLeColor = value;
            }
        }
        /// <summary>
        /// Single-letter property with XML name F. It defaults to 150, 150, 150, while Fr defaults
        /// to 0, 129, 31.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_F", ASSEMBLY, RESOURCEFILE)]
        public Color F
        {
            get
            {
                return fColor;
            }
            set
            {
                fColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Sk, kept apart from Skgr and Sksa by exact matching.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Sk", ASSEMBLY, RESOURCEFILE)]
        public Color Sk
        {
            get
            {
                return skColor;
            }
            set
            {
                skColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Skgr.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Skgr", ASSEMBLY, RESOURCEFILE)]
        public Color Skgr
        {
            get
            {
                return skgrColor;
            }
            set
            {
                skgrColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Sksa.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Sksa", ASSEMBLY, RESOURCEFILE)]
        public Color Sksa
        {
            get
            {
                return sksaColor;
            }
            set
            {
                sksaColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Su.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Su", ASSEMBLY, RESOURCEFILE)]
        public Color Su
        {
            get
            {
                return suColor;
            }
            set
            {
                suColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150, unlike T. XML name Tl.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Tl", ASSEMBLY, RESOURCEFILE)]
        public Color Tl
        {
            get
            {
                return tlColor;
            }
            set
            {
                tlColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Tm.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Tm", ASSEMBLY, RESOURCEFILE)]
        public Color Tm
        {
            get
            {
                return tmColor;
            }
            set
            {
                tmColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Th.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Th", ASSEMBLY, RESOURCEFILE)]
        public Color Th
        {
            get
            {
                return thColor;
            }
            set
            {
                thColor = value;
            }
        }
        /// <summary>
        /// Defaults to 150, 150, 150. XML name Vx.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Vx", ASSEMBLY, RESOURCEFILE)]
        public Color Vx
        {
            get
            {
                return vxColor;
            }
            set
            {
                vxColor = value;
            }
        }
        /// <summary>
        /// Last of the nineteen 150, 150, 150 defaults. XML name Br.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Br", ASSEMBLY, RESOURCEFILE)]
        public Color Br
        {
            get
            {
                return brColor;
            }
            set
            {
                brColor = value;
            }
        }
        /// <summary>
        /// Defaults to 0, 255, 255, shared with BelBl and Soil. XML name Bl.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Bl", ASSEMBLY, RESOURCEFILE)]
        public Color Bl
        {
            get
            {
                return blColor;
            }
            set
            {
                blColor = value;
            }
        }
        /// <summary>
        /// Defaults to 0, 255, 255. XML name Soil; it is written and read after BelBl, although its
        /// field and property are declared before BelBl's.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Soil", ASSEMBLY, RESOURCEFILE)]
        public Color Soil
        {
            get
            {
                return soilColor;
            }
            set
            {
                soilColor = value;
            }
        }
        /// <summary>
        /// Defaults to 0, 255, 255. XML name BelBl.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_BelBl", ASSEMBLY, RESOURCEFILE)]
        public Color BelBl
        {
            get
            {
                return belBlColor;
            }
            set
            {
                belBlColor = value;
            }
        }
        /// <summary>
        /// Defaults to 50, 50, 50, the same as NotSet. XML name Unknown.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_Unknown", ASSEMBLY, RESOURCEFILE)]
        public Color Unknown
        {
            get
            {
                return unknownColor;
            }
            set
            {
                unknownColor = value;
            }
        }
        /// <summary>
        /// Defaults to 50, 50, 50. XML name NotSet, the last name written and the last one
        /// ReadFromXML tests.
        /// </summary>
        [LocalizableDisplayName("MaterialDisplayName_NotSet", ASSEMBLY, RESOURCEFILE)]
        public Color NotSet
        {
            get
            {
                return notSetColor;
            }
            set
            {
                notSetColor = value;
            }
        }
        /// <summary>
        /// General color that PaintThumbnail uses for the preview line. Browsable(false) keeps it
        /// out of a PropertyGrid. Reset, Assign and the XML methods here leave it alone, so it
        /// keeps whatever a caller last set.
        /// </summary>
        [Browsable(false)]
        public Color Color
        {
            get
            {
                return colorValue;
            }
            set
            {
                colorValue = value;
            }
        }
        /// <summary>
        /// Hidden from property browsing. It holds any enum value boxed as Enum and is null until
        /// set. It is not copied, reset or serialized by this class, and no method shown here reads
        /// it.
        /// </summary>
        [Browsable(false)]
        public Enum GeometryToUse
        {
            get
            {
                return geometryToUse;
            }
            set
            {
                geometryToUse = value;
            }
        }
        /// <summary>
        /// Hidden from property browsing. It is not copied, reset or serialized by this class's
        /// methods, so its value lasts only as long as this instance.
        /// </summary>
        [Browsable(false)]
        public SpatialAttributesToUse SpatialAttributesToUseInfo
        {
            get
            {
                return spatialAttributesToUseInfo;
            }
            set
            {
                spatialAttributesToUseInfo = value;
            }
        }
        /// <summary>
        /// Public flag that ReadFromXML sets to true. Nothing in this class clears it, so any reset
        /// back to false has to come from outside. Unlike the three properties above it has no
        /// Browsable(false), so a PropertyGrid lists it.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
            }
        }
    }
}
