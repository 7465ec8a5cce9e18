using System.Collections.Generic;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Templates
{
	/// <summary>
	/// A template: its default name, its containers of settings and its optional wizard pages.
	/// </summary>
	public class Template : TemplateItemBase
	{
		//==========================================================
		// Private members
		//==========================================================
		private string m_DefaultName;
		private readonly List<string> m_WizardPageClassIDs;
		private string m_WizardName;
		private readonly DataContainerCollection m_DataContainers;
		private bool m_CanBeDefaultTemplate;

		//==========================================================
		// Construction/destruction
		//==========================================================
		public Template()
		{
			m_DataContainers = new DataContainerCollection();
			ModelInfos = new List<ModelInfo>();
			m_WizardPageClassIDs = new List<string>();
			// All constructors must initialise the same fields. Otherwise a Template built one way
			// could carry null lists or a null name.
			m_WizardName = "";
			m_CanBeDefaultTemplate = true;
			m_DefaultName = "";
		}

		public Template(string name) : base(name, null)
		{
			m_DataContainers = new DataContainerCollection();
			ModelInfos = new List<ModelInfo>();
			m_WizardPageClassIDs = new List<string>();
			m_WizardName = "";
			m_CanBeDefaultTemplate = true;
			m_DefaultName = "";
		}

		public Template(string name, string description, string defaultName) : base(name, description)
		{
			m_DataContainers = new DataContainerCollection();
			ModelInfos = new List<ModelInfo>();
			m_WizardPageClassIDs = new List<string>();
			m_WizardName = "";
			m_CanBeDefaultTemplate = true;
			// Washed without spaces here, exactly as the DefaultName setter does.
			m_DefaultName = WashName(defaultName, preserveSpaces:false);
		}

		//==========================================================
		// Public methods
		//==========================================================
		/// <summary>
		/// Gets/sets the default name for this template
		/// </summary>
		public string DefaultName
		{
			get { return m_DefaultName; }
			set
			{
				// Compared after washing, so assigning a value that washes to the current name
				// does not raise a change.
				value = WashName(value, preserveSpaces: false);
				if (value != m_DefaultName)
				{
					m_DefaultName = value;
					NotifyChanged();
				}
			}
		}



		/// <summary>
		/// Gets if there is wizard pages associatied with the template
		/// </summary>
		public bool HasWizard
		{
			// Derived only from pages. A wizard name with no pages does not count as a wizard and
			// is not written.
			get { return m_WizardPageClassIDs.Count > 0; }
		}


		/// <summary>
		/// Gets the wizard page class IDs
		/// </summary>
		public List<string> WizardPageClassIDs
		{
			get { return m_WizardPageClassIDs; }
		}


		/// <summary>
		/// Gets/sets the wizard name
		/// </summary>
		public string WizardName
		{
			get { return this.m_WizardName; }
			set
			{
				// Unlike the other setters, this raises no change notification.
				m_WizardName = value;
			}
		}

		/// <summary>
		/// Gets the data containers collection
		/// </summary>
		public DataContainerCollection DataContainers
		{
			get { return m_DataContainers; }
		}

		/// <summary>
		/// Gets/sets whether this template can be default template
		/// </summary>
		public bool CanBeDefaultTemplate
		{
			get { return m_CanBeDefaultTemplate; }
			set
			{
				if (value == m_CanBeDefaultTemplate)
					return;
				m_CanBeDefaultTemplate = value;
				NotifyChanged();
			}
		}


		/// <summary>
		/// Applies the template to a specifi receiver.
		/// </summary>
		public void Apply(object receiver)
		{
			// Applied in collection order, so a later container can override what an earlier one
			// set on the receiver.
			foreach (DataContainerBase container in m_DataContainers)
			{
				container.Apply(receiver);
			}
		}

		/// <summary>
		/// Checks if the data in this container is valid by delegation
		/// to the DataContainers DataApplier instance.
		/// </summary>
		/// <returns>True if valid or false if invalid</returns>
		public bool IsValid()
		{
			// An empty template counts as valid.
			foreach (DataContainerBase container in m_DataContainers)
			{
				if (!container.IsValid())
					return false;
			}

			return true;
		}
	}
}
