namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Values start at 1 with no zero member, so a default value matches no rule type.
	/// </summary>
	public enum ProjectRuleType
	{
		ConversionRule = 1,
		DrawingRule = 2,
		LayerMapping = 3,
		Template = 4,
		/// <summary>
		/// Reference to rules contained in quadri.eml file
		/// </summary>
		ProcessTemplate = 5,
		AutoCheckRule = 6,

		// Files of other versions name some values by other names: those stand for the same value.
		Import = ConversionRule,
		Conversion = ConversionRule,
		CONVERSION_RULE = ConversionRule,
		ProjectRuleAfterImport = ConversionRule,
		TaskTemplate = Template
    }
}
