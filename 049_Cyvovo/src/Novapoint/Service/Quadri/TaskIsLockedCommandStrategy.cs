/*
 * Derives from SpatialAttributeReader and adds only a log4net logger created for its own type in
 * the constructor.
 */
namespace Cyvovo.Novapoint.Service.Quadri
{
	public class TaskIsLockedCommandStrategy : SpatialAttributeReader
	{
		/// <summary>
		/// Log4Net logger
		/// </summary>
		protected log4net.ILog m_log = null;

		public TaskIsLockedCommandStrategy() : base()
		{
			m_log = log4net.LogManager.GetLogger(typeof(TaskIsLockedCommandStrategy));
		}



	}
}
