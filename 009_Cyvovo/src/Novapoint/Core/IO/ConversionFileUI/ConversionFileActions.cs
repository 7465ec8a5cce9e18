using Cyvovo.Core.Actions;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
	/// <summary>
	/// This class contains the entry points for all action methods of the Conversion File module
	/// </summary>
	public static class ConversionFileActions
	{
		/// <summary>
		/// The entry point for opening the user interface for managing conversion files
		/// </summary>
		[ActionMethod("Conversion file edit", "Open the user interface for editing conversion files")]
		public static void OpenConversionFileUI()
		{
			// The form is shown modally, so this action does not return until the user closes the
			// conversion file window.
			ConversionFileEdit frm = new ConversionFileEdit();
			frm.ShowDialog();

		}
	}
}
