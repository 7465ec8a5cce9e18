/*
 * When the tool is activated and the options are NetworkCleanupToolOptions, replaces the factory's
 * method list with a fixed set of eight executers, each wrapped with a null first argument. Base
 * activation has already rebuilt the gallery by then, so the gallery is reloaded once more after
 * the swap. When the options are of any other type, only the reload runs.
 */
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
  public class CleanupProcessSupermanRibbonControl : CleanupProcessRibbonControl
  {
    public override void OnToolActivated()
    {
      base.OnToolActivated();

      if (Options is NetworkCleanupToolOptions optionsCleanup)
      {
        optionsCleanup.Factory.Methods = new List<CleanupMethodInfo>
        {
          new CleanupMethodInfo(null, new RemoveUnecessaryRefLinkPartsMethodExecuter()),
          new CleanupMethodInfo(null, new SplitHistoricalRefLinkPartsMethodExecuter()),
          new CleanupMethodInfo(null, new FixNodesWithWrongConnectionsAndPositionMethodExecuter()),
          new CleanupMethodInfo(null, new CreateMissingNodesMethodExecuter()),
          new CleanupMethodInfo(null, new RemoveNullPortsOnNodeMethodExecuter()),
          new CleanupMethodInfo(null, new SplitRefLinkPartsOnNodeMethodExecuter()),
          new CleanupMethodInfo(null, new RemoveShortRefLinkPartsMethodExecuter()),
          new CleanupMethodInfo(null, new RemoveIllegalPortConnectionsMethodExecuter())
        };
      }

      LoadMethodToGallery();
    }
  }
}
