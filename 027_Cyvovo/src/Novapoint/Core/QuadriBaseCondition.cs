/*
 * Base for the Quadri conditions, giving all subclasses one lazily created ResourceManager that
 * reads their localized texts from the Cyvovo.Novapoint.Core.Resources.Strings resources of this
 * assembly.
 */
using System.Resources;


namespace Cyvovo.Novapoint.Core
{
	public abstract class QuadriBaseCondition : Cyvovo.Core.Model.BaseCondition
	{
		internal static ResourceManager ResourceManager
		{
			get
			{
				if ( m_manager == null )
				{
					m_manager = new ResourceManager ( "Cyvovo.Novapoint.Core.Resources.Strings", System.Reflection.Assembly.GetExecutingAssembly () );
				}
				return m_manager;
			}
		}

		internal static System.Resources.ResourceManager m_manager = null;


		public QuadriBaseCondition ( )
		{

		}

	}
}
