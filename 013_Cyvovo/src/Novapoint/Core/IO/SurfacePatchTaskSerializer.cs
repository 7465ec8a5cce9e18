using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// This class is a task serializer for a surface patch creation task. 
	/// </summary>
	public abstract class SurfacePatchTaskSerializer : TaskSerializerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Cyvovo.Novapoint.Core.IO.SurfacePatchTaskSerializer"/> class.
		/// </summary>
		protected SurfacePatchTaskSerializer()
			: base()
		{
		}
	}
}
