/*
 * Attaches import/export process state to an object model as a metadata entry: the model given at
 * construction, the chosen conversion file and a status that starts as Pending. Only a change of
 * the conversion file raises a change notification.
 */
using System;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Toolkits
{
	public class ImExProcessMetaData : MetaDataBase
	{
		private readonly ObjectModel m_Model;
		private string m_SelectedConversionFile = string.Empty;
		private ImExProcessStatus m_ProcessStatus = ImExProcessStatus.Pending;

		public ImExProcessMetaData(ObjectModel model)
		{
			if (null == model)
			{
				throw new ArgumentNullException("Model cannot be null");
			}
			this.m_Model = model;
		}

		public ObjectModel Model
		{
			get { return this.m_Model; }
		}

		public string Name
		{
			get
			{
				if (null != this.m_Model)
				{
					return this.m_Model.Name;
				}

				return string.Empty;
			}
		}

		public string Description
		{
			get { return this.Name; }
		}

		public string SelectedConversionFile
		{
			get { return this.m_SelectedConversionFile; }
			set
			{
				// Static Equals compares null-safely, so assigning the same value, or null over
				// null, raises no notification.
				if (false == Equals(this.m_SelectedConversionFile, value))
				{
					this.m_SelectedConversionFile = value;
					this.NotifyChanged();
				}
			}
		}

		public ImExProcessStatus ProcessStatus
		{
			get { return this.m_ProcessStatus; }
			set { this.m_ProcessStatus = value; }
		}
	}
}
