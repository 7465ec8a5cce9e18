/*
 * Supplies a ribbon panel with one large settings button that opens a file adapter's reader
 * settings dialog for the files in the tool's reference-model options. The button starts disabled,
 * and Options_Changed switches it as the options change, but only when the adapter offers a reader
 * dialog. A click fills the reader options from the options' file list, adapter and phase values,
 * then shows the dialog. If the dialog opened, the options are marked so the reader UI counts as
 * shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

using log4net;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
   public class SettingsToolOptionsRibbonControl : RibbonToolOptionsControl
   {
      #region Member Variables

      protected UiRibbonButton m_SettingsButton;
      private UiStripLayout m_ButtonStripLayout;

      private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      #endregion

      #region Constructor

      /// <summary>
      /// Creates an instance of the <see cref="SettingsToolOptionsRibbonControl"/>
      /// </summary>
      public SettingsToolOptionsRibbonControl()
      {
         // The strip is vertical with 6-unit spacing and becomes the panel's chunk item, so the
         // button added below is laid out inside it.
         m_ButtonStripLayout = new UiStripLayout()
         {
            ItemSpacing = 6,
            LayoutDirection = UiLayoutDirection.Vertical
         };

         RibbonChunkItem = m_ButtonStripLayout;

         m_SettingsButton = new UiRibbonButton(Cyvovo.Novapoint.Extensions.EDS.Properties.Resources.Reference_SettingsButton)
         {
            Image = Cyvovo.Novapoint.Core.ConfigurationResources.Settings_32,
            TextContentRelation = UiTextContentRelation.TextBelowImage,
            Style = UiRibbonButton.ButtonStyle.Large,
            Padding = new System.Windows.Forms.Padding(8, 4, 8, 4)
         };

         m_SettingsButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(Cyvovo.Novapoint.Extensions.EDS.Properties.Resources.SelectFormatSettingsTooltip, Cyvovo.Novapoint.Extensions.EDS.Properties.Resources.SettingsTooltipDescription);
         m_SettingsButton.Clicked += SettingsButtonClickedHandler;
         // The button stays disabled until Options_Changed sees an adapter with a reader dialog
         // and at least one file.
         m_SettingsButton.Enabled = false;
         RibbonChunkItem.RibbonChunkItems.Add(m_SettingsButton);
      }

      #endregion

      #region Eventhandlers

      private void SettingsButtonClickedHandler(object sender, System.EventArgs e)
      {
         var refOptions = Options as ReferenceModelToolOptions;
         if (refOptions == null)
            return;

         if(refOptions.Adapter == null)
            throw new ArgumentException("fileOptions.Adapter cannot be null.");

         // Reader options are created once through the adapter with an empty string and kept on
         // the options, so later clicks reuse and overwrite the same object.
         if (refOptions.ReaderOptions == null)
            refOptions.ReaderOptions = (ReadOptionsBase)refOptions.Adapter.CreateReaderOptions(string.Empty);

         ReadOptionsBase previousReaderOptions = new ReadOptionsBase(refOptions.ReaderOptions);

         // First needs at least one file; Options_Changed enables the button only when it finds a
         // non-empty file list.
         var file = refOptions.Files.First();
         refOptions.ReaderOptions.FileInfo = new FileInfo(file);
         refOptions.ReaderOptions.Files = refOptions.Files.Select(fileName => new FileInfo(fileName)).ToList();
         refOptions.ReaderOptions.PhaseValueList = FileHandlingPolicies.ReadPhaseValueList();

         refOptions.ReaderOptions.OptionsFileName = refOptions.Adapter.OptionsFileName;
         refOptions.ReaderOptions.DisplayName = refOptions.Adapter.DisplayName;
         bool result = refOptions.Adapter.ShowReaderUserInterface(refOptions.ReaderOptions);
         // When the dialog does not open, the file names are logged and IsShowReaderUIActivated is
         // left as it was.
         if (result == false)
         {
            m_Log.Warn($"Reader user interface didn't open [Files:{string.Join(",", refOptions.Files)}]");
            return;
         }

         refOptions.IsShowReaderUIActivated = true;
      }
      #endregion

      #region Methods

      protected override void Options_Changed(object sender, EventArgs e)
      {
         base.Options_Changed(sender, e);

         var refOptions = Options as ReferenceModelToolOptions;
         // If the adapter is missing or has no reader dialog, the button keeps its current state
         // rather than being disabled.
         if (refOptions?.Adapter != null && refOptions.Adapter.HasReaderUserInterface())
         {
            m_SettingsButton.Enabled = refOptions.Files != null && refOptions.Files.Count > 0;
         }

      }

      public override void OnToolActivated()
      {
      }

      #endregion
   }
}
