/*
 * Defines two attachment-type task properties for conversion files, one used to make a result and
 * one to get input, and reads and stores them through the serializer. SetupDefinitions registers
 * both static definitions on a task type, and the accessors pass those same instances to the
 * serializer.
 */
using System;

namespace Cyvovo.Novapoint.Core.IO
{
	public class ConversionFileProperties : PropertiesBase
	{
		public ConversionFileProperties(TaskSerializerBase serializer) : base(serializer) { }


		/// <summary>
		/// Created once for the type and shared by SetupDefinitions and the accessors, so the
		/// instance registered is the one later passed to the serializer.
		/// </summary>
		public static TaskPropertyDefinition ConversionFileToMakeResultPropDef { get; } = new TaskPropertyDefinition(
			"ConversionFileToMakeResult",
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOMAKERESULT_PROPERTY_CAPTION,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOMAKERESULT_PROPERTY_DESCRIPTION,
			TaskPropertyType.Attachment,
			true);

		public string ConversionFileToMakeResult
		{
			// Read-only; the serializer resolves the full path, and changing it goes through
			// ApplyConversionFileToMakeResult.
			get { return Serializer.GetFullPathOfAttachment(ConversionFileToMakeResultPropDef); }
		}

		public void ApplyConversionFileToMakeResult(string fullFileName)
		{
			Serializer.ApplyAttachment(fullFileName, ConversionFileToMakeResultPropDef, TaskSerializerBase.TypeOfAttachment.ConversionFile);
		}


		public static TaskPropertyDefinition ConversionFileToGetInputPropDef { get; } = new TaskPropertyDefinition(
			"ConversionFileToGetInput",
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOGETINPUT_PROPERTY_CAPTION,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOGETINPUT_PROPERTY_DESCRIPTION,
			TaskPropertyType.Attachment,
			true);

		public string ConversionFileToGetInput
		{
			get { return Serializer.GetFullPathOfAttachment(ConversionFileToGetInputPropDef); }
		}

		public void ApplyConversionFileToGetInput(string fullFileName)
		{
			// Stored with the ConversionFile attachment type, like the make-result file.
			Serializer.ApplyAttachment(fullFileName, ConversionFileToGetInputPropDef, TaskSerializerBase.TypeOfAttachment.ConversionFile);
		}


		public static void SetupDefinitions(TaskTypeDefinition taskTypeDefinition)
		{
			if (taskTypeDefinition == null) throw new ArgumentNullException("taskTypeDefinition");

			taskTypeDefinition.AddProperty(ConversionFileToMakeResultPropDef);
			taskTypeDefinition.AddProperty(ConversionFileToGetInputPropDef);
		}
	}
}
