namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for serializing border feature templates
	/// </summary>
	public interface IFeatureTemplateSerializer
	{
		/// <summary>
		/// Path of the Quadri XML template file; the interface offers no setter.
		/// </summary>
		string QuadriXmlTemplateFile
		{
			get;
		}
	}
}
