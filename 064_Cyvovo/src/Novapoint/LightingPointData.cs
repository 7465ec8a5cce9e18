/*
 * Plain data classes mirror the JSON layout of SPARQL query results: each Root holds a Head and a
 * results object whose bindings array has one entry per result row, with one property per query
 * variable wrapped in a TypeValueElement or DataElement. The FeatureObject classes are flat
 * counterparts holding plain strings and a double distance. The classes carry no logic, so a
 * name-matching deserializer binds incoming keys by these property names, lower case included.
 */
using System;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Top level of a lighting-point result; head and results match the two top-level keys of a
    /// SPARQL JSON result.
    /// </summary>
    public class LightingPointRoot
    {
        public Head head { get; set; }
        public LightingPointBinding results { get; set; }
    }
    public class LightingPointBinding
    {
        /// <summary>
        /// One element per result row.
        /// </summary>
        public LightingPointBindingData[] bindings { get; set; }
    }
    public class LightingPointBindingData
    {
        public TypeValueElement elem { get; set; }
        /// <summary>
        /// dist is a DataElement here but a TypeValueElement in the Dutch bindings, so the two row
        /// shapes cannot share one class.
        /// </summary>
        public DataElement dist { get; set; }
        public TypeValueElement pos { get; set; }
        public TypeValueElement obj { get; set; }
    }
    /// <summary>
    /// Flat form of a lighting point, with dist as a plain double rather than a wrapped element.
    /// </summary>
    public class LightingPointFeatureObject
    {
        public string linkId { get; set; }
        public double dist { get; set; }
        public string pos { get; set; }
        public string featureTypeId { get; set; }
        public string featureId { get; set; }
        public string obj { get; set; }

    }
    /// <summary>
    /// Dates and action stay unparsed strings, not date or enum types.
    /// </summary>
    public class DutchLightingPointFeatureObject
    {
        public string linkId { get; set; }
        public double dist { get; set; }
        public string featureTypeId { get; set; }
        public string featureId { get; set; }
        public string startDate { get; set; }
        public string action { get; set; }
        public string issued { get; set; }

    }
    public class LightingFixtureRoot
    {
        public Head head { get; set; }
        public LightingFixtureBinding results { get; set; }

    }
    public class LightingFixtureBinding
    {
        public LightingPointFixtureData[] bindings { get; set; }
    }
    /// <summary>
    /// Rows for lighting fixtures; link and dist use DataElement while the other variables use
    /// TypeValueElement.
    /// </summary>
    public class LightingPointFixtureData
    {
        public TypeValueElement elem { get; set; }
        public TypeValueElement dok { get; set; }
        public TypeValueElement pos { get; set; }
        public TypeValueElement obj { get; set; }
        public DataElement link { get; set; }
        public DataElement dist { get; set; }
        public TypeValueElement oid { get; set; }
    }
    public class LightingFixtureFeatureObject
    {
        public string oid { get; set; }
        public string link { get; set; }

    }
    public class DutchLightingPointRoot
    {
        public Head head { get; set; }
        public DutchLightingPointBinding results { get; set; }
    }
    public class DutchLightingPointBinding
    {
        public DutchLightingPointBindingData[] bindings { get; set; }
    }
    public class DutchLightingPointBindingData
    {
        public TypeValueElement obj { get; set; }
        public TypeValueElement elem { get; set; }
        public TypeValueElement loc { get; set; }
        public TypeValueElement dist { get; set; }
        public TypeValueElement pos { get; set; }
        /// <summary>
        /// obj2 lets a second object variable sit in the same row next to obj.
        /// </summary>
        public TypeValueElement obj2 { get; set; }

    }
    /// <summary>
    /// Same property set as GermanBridgeBindingData, kept as a separate type.
    /// </summary>
    public class DutchLightingPointBindingData2
    {
        public TypeValueElement elem { get; set; }
        public TypeValueElement loc { get; set; }
        public TypeValueElement dist { get; set; }
        public TypeValueElement pos { get; set; }
        public TypeValueElement obj { get; set; }
    }

    public class GermanBridgeBindingData
    {
        public TypeValueElement elem { get; set; }
        public TypeValueElement loc { get; set; }
        public TypeValueElement dist { get; set; }
        public TypeValueElement pos { get; set; }
        public TypeValueElement obj { get; set; }
    }

    public class DamagePointRoot
    {
        public Head head { get; set; }
        public DamagePointBinding results { get; set; }
    }
    public class DamagePointBinding
    {
        public DamagePointBindingData[] bindings { get; set; }
    }
    /// <summary>
    /// One damage row, each variable wrapped as a TypeValueElement.
    /// </summary>
    public class DamagePointBindingData
    {
        public TypeValueElement damage { get; set; }
        public TypeValueElement guid { get; set; }
        public TypeValueElement figure_link { get; set; }
        public TypeValueElement obj { get; set; }
    }
    public class DamagePointFeatureObject
    {
        public string damageName { get; set; }
        public string damageGuid { get; set; }
        public string figureLinkUri { get; set; }
        public string isDescribedBy { get; set; }

    }

    public class DutchLightingPointExtendedRoot
    {
        public Head head { get; set; }
        public DutchLightingPointExtendedBinding results { get; set; }
    }
    public class DutchLightingPointExtendedBinding
    {
        /// <summary>
        /// Declared as Object[], so elements are not bound to a typed class on deserialization and
        /// each must be cast or read again before use.
        /// </summary>
        public Object[] bindings { get; set; }
    }
    public class DutchLightingPointExtendedBindingData
    {
        public TypeValueElement obj { get; set; }

    }
    public class DutchLightingPointExtendedBindingDataContent
    {
        public TypeValueElement elem { get; set; }
        /// <summary>
        /// StartDate, Action and Issued are capitalised, unlike the other properties here, so under
        /// case-sensitive matching they bind only to keys spelled the same way.
        /// </summary>
        public DataElement StartDate { get; set; }
        public TypeValueElement loc { get; set; }
        public TypeValueElement Action { get; set; }
        public TypeValueElement pos { get; set; }
        public TypeValueElement obj { get; set; }
        public DataElement Issued { get; set; }
        public TypeValueElement dist { get; set; }
        
    }

}
