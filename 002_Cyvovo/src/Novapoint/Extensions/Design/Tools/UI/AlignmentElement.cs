/*
 * Pairs a task definition with the combo group it is shown under; both are required, and the
 * constructor throws ArgumentNullException if either is null.
 */
using System;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
	using static Cyvovo.Core.UI.UiRibbonSearchableCombo;
	using Cyvovo.Core.UI;
	using Cyvovo.Novapoint.Core;

	public class AlignmentElement
	{
		public AlignmentElement(QuadriTaskDefinition taskTypeDef, ComboItemGroup @group)
		{
			if(taskTypeDef == null) throw new ArgumentNullException(nameof(taskTypeDef));
			if(group == null) throw new ArgumentNullException(nameof(group));

			TaskTypeDef = taskTypeDef;
			Group = group;
		}

		public QuadriTaskDefinition TaskTypeDef { get; }

		public ComboItemGroup Group { get; }

		#region Overrides of Object

		/// <summary>
		/// Used as display or debug text; for example, a group with text "Roads" and sort index 2
		/// gives "&lt;task&gt; (Group:Roads [2])".
		/// </summary>
		public override string ToString()
		{
			return $"{TaskTypeDef} (Group:{Group.GroupText} [{Group.SortIndex}])";
		}

		#endregion
	}
}
