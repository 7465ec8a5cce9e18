using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Actions used for printing from a UI component. The actions used the IPrintSupport
    /// interface to determine if the focused control can fulfill a request.
    /// </summary>
    public static class PrintActions
    {

        #region Class AI19664 - Print

        /// <summary>This action takes care of printing the current document.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanPrint")]
        public static void Print()
        {
            IPrintSupport printSupport;
            // Printing acts only on the active control that has IPrintSupport; there is no default
            // or fallback.
            if (FindPrintSupport(out printSupport))
            {
                // The capability is checked again here, because the state may have changed since
                // the button was enabled.
                if (printSupport.CanPrint())
                {
                    printSupport.Print();
                }
            }
        }

        /// <summary>Checks whether it is possible to print the current document.</summary>
        public static bool CanPrint()
        {
            // Without a print support the command is always disabled.
            bool canPrint = false;

            IPrintSupport printSupport;
            if (FindPrintSupport(out printSupport))
            {
                // Ok, can it print?
                canPrint = printSupport.CanPrint();
            }

            return canPrint;
        }

        #endregion

        #region Class AI19665 - Print preview

        /// <summary>This action shows a print preview of the current document.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanShowPrintPreview")]
        public static void ShowPrintPreview()
        {
            IPrintSupport printSupport;
            if (FindPrintSupport(out printSupport))
            {
                if (printSupport.CanShowPrintPreview())
                {
                    printSupport.ShowPrintPreview();
                }
            }
        }
        /// <summary>Checks whether it is possible to show print preview for the current document.</summary>
        public static bool CanShowPrintPreview()
        {
            bool canShowPrintPreview = false;

            IPrintSupport printSupport;
            // Uses the same lookup as Print, so preview is available only where printing support
            // exists.
            if (FindPrintSupport(out printSupport))
            {
                // Ok, can it show a print preview?
                canShowPrintPreview = printSupport.CanShowPrintPreview();
            }

            return canShowPrintPreview;
        }
        #endregion

        #region Class AI19666 - Show page setup

        /// <summary>This action shows the print page setup for the current document.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanShowPageSetup")]
        public static void ShowPageSetup()
        {
            IPrintSupport printSupport;
            if (FindPrintSupport(out printSupport))
            {
                if (printSupport.CanShowPageSetup())
                {
                    printSupport.ShowPageSetup();
                }
            }
        }

        /// <summary>Checks whether it is possible to show the print page setup for the current document.</summary>
        public static bool CanShowPageSetup()
        {
            bool canShowPageSetup = false;

            IPrintSupport printSupport;
            // Page setup follows the same rule: no active IPrintSupport means disabled.
            if (FindPrintSupport(out printSupport))
            {
                // Ok, can it show the page setup?
                canShowPageSetup = printSupport.CanShowPageSetup();
            }

            return canShowPageSetup;
        }

        #endregion

        #region Support methods
 

        /// <summary>Helper method to get the an IPrintSupport instance from the UI manager.</summary>
        /// <param name="printSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an IPrintSupport, otherwise not</returns>
        private static bool FindPrintSupport(out IPrintSupport printSupport)
        {
            // See if the active control has the right interfaces
            printSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(IPrintSupport)) as IPrintSupport;

            return printSupport != null;
        }

        #endregion
    }
}
