namespace Cyvovo.Core.UI.Driver
{
	/// <summary>
	/// Base for all driver inner classes.
	/// </summary>
	public abstract class UiComponentDriver
	{
		/// <summary>
		/// The parent driver of this component.
		/// </summary>
		UiDriver m_Parent;

		/// <summary>
		/// The ui manager of this product.
		/// </summary>
		UiManager m_UiManager;

		/// <summary>
		/// Initializes the driver.
		/// </summary>
		/// <param name="driver">The driver.</param>
		internal void InitializeDriver(UiDriver driver)
		{
			// A null driver is ignored, so the component stays uninitialized and its hooks are
			// never called.
			if (driver == null)
			{
				return;
			}

			m_Parent = driver;
			m_UiManager = driver.UI;
			// Observers are registered before OnInitializeDriver, so the hook can already rely on
			// notifications.
			OnAddManagerObservers(driver.UI);

			// Call custom hook
			OnInitializeDriver();
		}

		/// <summary>
		/// Customizable operation for driver initalization.
		/// </summary>
		protected virtual void OnInitializeDriver()
		{
		}

		/// <summary>
		/// Finalizes the driver.
		/// </summary>
		internal void FinalizeDriver()
		{
			// Call custom hook
			OnFinalizeDriver();

			// Remove from observer pool
			if (Parent != null)
			{
				// Observers are removed from the same UI that Parent exposes now. If Parent was
				// replaced through its setter, this may differ from the manager they were added
				// to.
				OnRemoveManagerObservers(Parent.UI);
			}

			// Clear argument driver information
			m_Parent = null;
			m_UiManager = null;
		}

		/// <summary>
		/// Customizable operation for driver finalization.
		/// </summary>
		protected virtual void OnFinalizeDriver()
		{
		}

		/// <summary>
		/// Gets the parent/owner of this driver.
		/// </summary>
		public UiDriver Parent
		{
			get
			{
				return m_Parent;
			}

			protected set
			{
				m_Parent = value;
			}
		}

		/// <summary>
		/// Gets or sets the ui manager (only used internally).
		/// </summary>
		/// <value>The ui manager.</value>
		internal UiManager UiManager
		{
			get
			{
				return m_UiManager;
			}

			set
			{
				m_UiManager = value;
			}
		}

		/// <summary>
		/// Add the base (driver) as a manager observer.
		/// </summary>
		/// <param name="uiManager">The ui manager.</param>
		protected virtual void OnAddManagerObservers(UiManager uiManager)
		{
		}

		/// <summary>
		/// Remove the base (driver) as a manager observer.
		/// </summary>
		/// <param name="uiManager">The ui manager.</param>
		protected virtual void OnRemoveManagerObservers(UiManager uiManager)
		{
		}
	}
}
