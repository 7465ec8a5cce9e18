/*
 * Carries the inputs for splitting a locational object: the parent item, the modification date and
 * the reference feature type id. SplitLocationalObjectFSMInteractionHandler hands these to the
 * split state machine.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class SplitLocationalObjectInteractionController : ProjectBasedInteractionControllerBase
	{
		int m_ReferenceFeatureTypeId;
		IObjectItem m_Parent;
		QuadriDateTime m_ModifyDate;

		public SplitLocationalObjectInteractionController(QuadriDateTime modifyDate)
		{
			ModifyDate = modifyDate;
		}

		public IObjectItem Parent
		{
			get {	return m_Parent;	}
			set {	m_Parent = value;	}
		}

		public QuadriDateTime ModifyDate
		{
			get {	return m_ModifyDate;	}
			set {	m_ModifyDate = value;	}
		}

		public int ReferenceFeatureTypeId
		{
			get { return m_ReferenceFeatureTypeId; }
			set { m_ReferenceFeatureTypeId = value; }
		}

		/// <summary>
		/// After the base checks pass, throws InvalidOperationException when the date has no value,
		/// so a split cannot start without a start date.
		/// </summary>
		public override void Validate()
		{
			base.Validate();
			QuadriDateTime modifyDate = ModifyDate;
			if(!modifyDate.HasValue)
			{
				throw new InvalidOperationException("No StartDate set");
			}
		}
	}
}
