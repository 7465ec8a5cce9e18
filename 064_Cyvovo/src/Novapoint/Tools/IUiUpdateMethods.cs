/*
 * A contract that supplies forms with an undefined-elevation string and one string list for each
 * kind of value: phase, method, accuracy, visibility and medium.
 */
namespace Cyvovo.Novapoint.Tools
{
	/// <summary>
	/// IUiUpdateMethods. Updater methods for form updates
	/// </summary>
	public interface IUiUpdateMethods
	{
		string getUndefinedElevation();
		System.Collections.Generic.List<string> getPhaseValues();
		System.Collections.Generic.List<string> getMethodValues();
		System.Collections.Generic.List<string> getAccuracyValues();
		System.Collections.Generic.List<string> getVisibilityValues();
		System.Collections.Generic.List<string> getMediumValues();
	}
}
