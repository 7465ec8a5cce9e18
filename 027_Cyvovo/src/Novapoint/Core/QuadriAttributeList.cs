/*
 * Keeps a two-way map between integer indices and the attribute wrappers built for them, on top of
 * the attribute-set base class. CreateQuadriAttribute builds a wrapper from a native attribute set
 * and records it under its index in both dictionaries. FindQuadriAttribute reads from the index
 * map, and GetOwnedQuadriAttributes hands the base class the wrappers recorded so far.
 */
using Ionic.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriAttributeList : QuadriBaseAttributeSet
	{
		#region Internal Constructors
		
		internal unsafe QuadriAttributeList(
			QuadriModel quadriModel,
			QuadriProjectBase project,
			nvdb.ObjectPool* objectPool,
			nvdb.AttributeSet* attributeSet,
			nvdb.AttributeTypeSet* attributeTypeSet
		) : base(quadriModel, project, objectPool, attributeSet, attributeTypeSet)
		{
			// If either dictionary allocation throws, success stays false and the finally block
			// calls base.Dispose(true) before the exception leaves the constructor.
			bool success = false;
			try
			{
				m_Attributes = new Dictionary<int, QuadriBaseAttribute>();
				m_AttributeIndices = new Dictionary<QuadriBaseAttribute, int>();
				success = true;
			}
			finally
			{
				if (!success)
					base.Dispose(true);
			}
		}
		
		#endregion
		#region QuadriBaseAttributeSet implementation
		
		override private protected IEnumerable<QuadriBaseAttribute> GetOwnedQuadriAttributes()
		{
			// The keys of the reverse map are the recorded wrappers, one per create call that has
			// not been overwritten.
			return m_AttributeIndices.Keys;
		}
		
		QuadriBaseAttribute FindQuadriAttribute(int index)
		{
			QuadriBaseAttribute quadri;
			// TryGetValue leaves the out value at null when the index has no wrapper, so callers
			// get null rather than an exception.
			m_Attributes.TryGetValue(index, out quadri);
			return quadri;
		}
		
		unsafe QuadriBaseAttribute CreateQuadriAttribute(nvdb.AttributeSet* attributeSet, int index)
		{
			QuadriBaseAttribute quadriAttribute = CreateAttribute(attributeSet);
			// Reusing an index replaces the entry here but leaves the previous wrapper as a key in
			// m_AttributeIndices.
			m_Attributes[index] = quadriAttribute;
			m_AttributeIndices[quadriAttribute] = index;
			return quadriAttribute;
		}
		#endregion

		private Dictionary<int, QuadriBaseAttribute> m_Attributes; // Index -> QuadriAttribute
		private Dictionary<QuadriBaseAttribute, int> m_AttributeIndices; // QuadriAttribute -> Index
	}
}
