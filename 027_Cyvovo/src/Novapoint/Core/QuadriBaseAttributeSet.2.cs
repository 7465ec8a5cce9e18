/*
 * Builds the managed wrapper for one attribute of a native attribute set and gives the start value
 * for a new attribute. The constructor passes the pool and the attribute set, as a generic set, to
 * the base and keeps the attribute type set. CreateAttribute reads which attribute type the native
 * set points at and picks a wrapper class from that type's shape and value type. Each wrapper gets
 * EnsureAttributeIsCurrentInSet as its callback, so its later reads go through this set's native
 * pointer. EmptyValue picks a boxed default whose runtime type follows the same value types.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriBaseAttributeSet: the set made on a native attribute set and its attribute types, and the
    /// attribute wrapper made for the attribute the native set points at, after the type of its value.
    /// </summary>
    public abstract partial class QuadriBaseAttributeSet
    {
        internal unsafe QuadriBaseAttributeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.AttributeSet* attributeSet, nvdb.AttributeTypeSet* attributeTypeSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)attributeSet)
        {
            m_AttributeTypeSet = attributeTypeSet;
        }

        /// <summary>
        /// The native attribute values.
        /// </summary>
        internal unsafe nvdb.AttributeSetData NativeData
        {
            get
            {
                // This is read again on each access rather than cached, so it always follows
                // NativeAttributeSet.
                return nvdb.NativeStore.Get<nvdb.AttributeSetData>(NativeAttributeSet);
            }
        }

        /// <summary>
        /// Makes the wrapper of the attribute <paramref name="attributeSet"/> points at.
        /// </summary>
        private protected unsafe QuadriBaseAttribute CreateAttribute(nvdb.AttributeSet* attributeSet)
        {
            nvdb.AttributeSetData data = nvdb.NativeStore.Get<nvdb.AttributeSetData>(attributeSet);
            nvdb.AttributeTypeData attributeType;
            // data.Current is the id of the attribute type the native set points at. The wrapper's
            // constructor reads the same Current, so the set must point at the wanted attribute
            // before this call.
            if (!data.Types.TryGetValue(data.Current, out attributeType))
            {
                throw new QuadriModelException((uint)ErrorCode.InvalidAttribute, string.Format("Invalid attribute type id {0}", data.Current));
            }

            // This delegate lets the wrapper refresh its native pointer from this set before each
            // access.
            QuadriBaseAttribute.EnsureAttributeCurrent ensureAttributeCurrent = EnsureAttributeIsCurrentInSet;
            // The order of the checks decides the wrapper: a list wins over subtypes, and subtypes
            // win over an associated feature type. For example, a type with IsList true and two
            // subtypes becomes a QuadriListAttribute, not a struct.
            if (attributeType.IsList)
            {
                return new QuadriListAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
            }
            if (attributeType.SubTypes.Count > 0)
            {
                return new QuadriStructAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
            }
            // A nonzero associated feature type id makes the type an association attribute,
            // whatever its value type.
            if (0 != attributeType.AssociatedFeatureTypeId)
            {
                return new Cyvovo.Beldalio.Core.QuadriAssociationAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
            }

            switch (attributeType.ValueType)
            {
                // Both integer kinds share one wrapper.
                case nvdb.ValueType.VALUE_INT_T:
                case nvdb.ValueType.VALUE_IDMAPLONG_T:
                    return new QuadriIntAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_DOUBLE_T:
                    return new QuadriDoubleAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_BOOL_T:
                    return new QuadriBoolAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_CHAR_T:
                    return new QuadriCharAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_STRING_T:
                case nvdb.ValueType.VALUE_WSTRING_T:
                    return new QuadriStringAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_ENUM_T:
                    return new QuadriEnumAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_DATE_T:
                    return new QuadriDateAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_SHORTDATE_T:
                    return new QuadriShortDateAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_TIME_T:
                    return new QuadriTimeAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_DATETIME_T:
                    return new QuadriDateTimeAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                case nvdb.ValueType.VALUE_BLOB_T:
                    return new QuadriBlobAttribute(Model, Project, attributeSet, ensureAttributeCurrent);
                // Any value type not listed here, on a type that is neither a list, a struct nor
                // an association, fails with NotSupportedException.
                default:
                    throw new NotSupportedException(string.Format("Attributes of value type {0} are not supported", attributeType.ValueType));
            }
        }

        /// <summary>
        /// The value a new attribute of <paramref name="attributeType"/> starts with.
        /// </summary>
        private protected static object EmptyValue(nvdb.AttributeTypeData attributeType)
        {
            // Struct types start as an empty map from sub-attribute type id to value, before the
            // value type is looked at.
            if (attributeType.SubTypes.Count > 0)
            {
                return new SortedDictionary<int, object>();
            }

            switch (attributeType.ValueType)
            {
                case nvdb.ValueType.VALUE_DOUBLE_T:
                    return 0.0;
                case nvdb.ValueType.VALUE_BOOL_T:
                    return false;
                case nvdb.ValueType.VALUE_CHAR_T:
                    // Char values are held as signed bytes, so the start value is a boxed sbyte
                    // zero.
                    return (sbyte)0;
                case nvdb.ValueType.VALUE_STRING_T:
                case nvdb.ValueType.VALUE_WSTRING_T:
                    return string.Empty;
                // Date-time starts as a boxed long. Int, id-map long, enum, date, short date and
                // time fall through to the default, a boxed int 0, so code that unboxes the value
                // must expect these runtime types.
                case nvdb.ValueType.VALUE_DATETIME_T:
                    return 0L;
                case nvdb.ValueType.VALUE_BLOB_T:
                    return new nvdb.BlobData(string.Empty, new byte[0]);
                default:
                    return 0;
            }
        }
    }
}
