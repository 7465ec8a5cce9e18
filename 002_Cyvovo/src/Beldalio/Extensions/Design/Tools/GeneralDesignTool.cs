using System;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	/// <summary>
	/// Verb and UI controller for tool performing a 'Spatial Object' task.
	/// </summary>
	public class GeneralDesignTool : AttachedProjectAndConversionFileToolBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralDesignTool"/> class.
		/// </summary>
		public GeneralDesignTool() : base(new GeneralDesignToolOptions(), true) { }

		/// <summary>
		/// Return the design options.
		/// </summary>
		/// <value>Design options.</value>
		public GeneralDesignToolOptions Options
		{
			// The cast always succeeds because the constructor passes a GeneralDesignToolOptions
			// to the base class.
			get { return (GeneralDesignToolOptions)base.Options; }
		}

		/// <summary>
		/// Create a task serializer from the current options.
		/// </summary>
		/// <returns></returns>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new GeneralDesignTaskSerializer();
		}

		/// <summary>
		/// Decides whether the calculation basis of this task is process based.
		/// </summary>
		/// <returns>Always <c>false</c>.</returns>
		protected override bool IsCalculationBasisProcessBased()
		{
			return false;
		}

		/// <summary>
		/// Initializes the options.
		/// </summary>
		/// <param name="taskSerializer">The task serializer to use to initialize the options from.</param>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			// The base class restores the shared task fields first; only the external system tag
			// is read here.
			base.InitializeOptions(taskSerializer);

			// A direct cast, so a serializer of any other type throws InvalidCastException instead
			// of being silently ignored.
			GeneralDesignTaskSerializer serializer = (GeneralDesignTaskSerializer)taskSerializer;
			Options.ExternalSystemTag = serializer.ExternalSystemTag;
		}

		/// <summary>
		/// Should be implemented by derived classes to store the current options in the current task serializer.
		/// </summary>
		/// <param name="serializer">The task serializer custom fields -derived object.</param>
		protected override void StoreOptions(DesignTaskSerializerBase serializer)
		{
			base.StoreOptions(serializer);

			GeneralDesignTaskSerializer genericDesignTaskSerializer = (GeneralDesignTaskSerializer)serializer;
			// The tag is written after the base fields so that it mirrors InitializeOptions and
			// round-trips unchanged.
			genericDesignTaskSerializer.ExternalSystemTag = Options.ExternalSystemTag;
		}

		/// <summary>
		/// Gets a value indicating whether this instance can possible confirm (click OK/Confirm).
		/// </summary>
		/// <returns><c>true</c> if instance can confirm; otherwise, <c>false</c>.</returns>
		protected override bool CanConfirm()
		{
			// A task cannot be confirmed without an external system tag; both null and an empty
			// string block confirmation.
			return (base.CanConfirm() && !string.IsNullOrEmpty(this.Options.ExternalSystemTag));
		}
	}
}
