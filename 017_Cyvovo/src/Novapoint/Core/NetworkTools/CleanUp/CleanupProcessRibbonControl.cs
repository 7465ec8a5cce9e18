/*
 * Builds a ribbon chunk with a vertical gallery that lists the cleanup methods held in the tool
 * options, numbered from 1, plus a popup menu item that opens the selection dialog. The gallery
 * buttons are rebuilt whenever options are set, removed or changed, and whenever the tool is
 * activated. A click queues ShowMethodList on the main form through BeginInvoke. The dialog opens
 * with the clicked method preselected, and on OK the chosen list is written back to the options
 * and the gallery is rebuilt. The "n: Name" button label is the only link from a button back to
 * its position in the list.
 */
using System;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    public class CleanupProcessRibbonControl : RibbonToolOptionsControl
    {
      /// <summary>
      /// Only its gallery-button children are replaced on each reload, so the popup added in the
      /// constructor stays in place.
      /// </summary>
      private readonly UiRibbonGallery m_methodList;

      public CleanupProcessRibbonControl()
      {
        RibbonChunkItem = new UiRibbonChunk(Resources.CleanupProcess);

        m_methodList = new UiRibbonGallery(Resources.MethodList)
        {
          LayoutDirection = UiLayoutDirection.Vertical
        };
        RibbonChunkItem.RibbonChunkItems.Add(m_methodList);

        var methodPopup = new UiRibbonPopup(Guid.NewGuid().ToString());
        var methodPopupMenu = new UiRibbonMenu(Guid.NewGuid().ToString());
        var selectMethods = new UiRibbonMenuItem(Resources.SelectMethod2Clean, Guid.NewGuid().ToString());
        // The sender here is a menu item, not a gallery button, so the dialog opens with nothing
        // preselected.
        selectMethods.Clicked += OnCleanupMethodGalleryClicked;
        selectMethods.Enabled = true;
        methodPopupMenu.RibbonChunkItems.Add(selectMethods);
        methodPopup.RibbonChunkItems.Add(methodPopupMenu);
        m_methodList.RibbonChunkItems.Add(methodPopup);
      }

      protected override void OnOptionsSet(ToolOptions options)
      {
        base.OnOptionsSet(options);
        LoadMethodToGallery();
      }

      protected override void OnOptionsRemoved(ToolOptions options)
      {
        base.OnOptionsRemoved(options);
        LoadMethodToGallery();
      }

      protected override void Options_Changed(object sender, EventArgs e)
      {
        base.Options_Changed(sender, e);
        LoadMethodToGallery();
      }

      public override void OnToolActivated()
      {
        base.OnToolActivated();
        LoadMethodToGallery();
      }

      protected delegate void MethodEditDelegate(string buttonLabel);

      /// <summary>
      /// Only gallery buttons supply a label. BeginInvoke posts the dialog to the main form's
      /// message queue, so the modal dialog opens after the click handler has returned.
      /// </summary>
      protected void OnCleanupMethodGalleryClicked(object sender, EventArgs e)
      {
        string buttonLabel = null;

        if (sender is UiRibbonGalleryButton buttonSender)
        {
          buttonLabel = buttonSender.Text;
        }

        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodEditDelegate(ShowMethodList), buttonLabel);
      }

      protected void LoadMethodToGallery()
      {
        // Remove all previous Methods
        for (int i = m_methodList.RibbonChunkItems.Count - 1; i >= 0; i--)
        {
          // Walking backwards lets RemoveAt run without shifting indices that have not been
          // visited yet.
          if (m_methodList.RibbonChunkItems[i] is UiRibbonGalleryButton item)
          {
            m_methodList.RibbonChunkItems.RemoveAt(i);
          }
        }

        // Add methods from the tool options
        if (Options is IMethodExecuterListToolOptions optionsMethodList)
        {
          var methodExecuters = optionsMethodList.MethodExecuters;
          // A null or empty list shows a single placeholder button. Its label normally carries no
          // numbered prefix, so clicking it opens the dialog with no initial selection.
          if (methodExecuters == null || methodExecuters.Count == 0)
          {
            var placeHolder = new UiRibbonGalleryButton(Resources.SelectMethod2Clean, Guid.NewGuid().ToString())
            {
              Stretch = true
            };
            placeHolder.Clicked += OnCleanupMethodGalleryClicked;
            m_methodList.RibbonChunkItems.Add(placeHolder);
          }
          else
          {
            // Numbering starts at 1, so the second executer gets the label "2: Name".
            // ShowMethodList parses that number back into an index.
            int item = 1;
            foreach (var methodExecuter in methodExecuters)
            {
              var uiMethod = new UiRibbonGalleryButton($"{item++}: {methodExecuter.Name}", Guid.NewGuid().ToString())
              {
                Stretch = true
              };
              uiMethod.Clicked += OnCleanupMethodGalleryClicked;
              m_methodList.RibbonChunkItems.Add(uiMethod);
            }

            m_methodList.Enabled = true;
          }
        }
      }

      protected void ShowMethodList(string buttonLabel)
      {
        if (!(Options is IMethodExecuterListToolOptions optionsMethodList))
        {
          return;
        }

        MethodExecuter initialSelection = null;

        if (!string.IsNullOrEmpty(buttonLabel))
        {
          // For the label "3: Remove", pos is 1, n is 3, and the list element at index 2 is
          // preselected. Requiring pos > 0 skips labels that start with a colon or contain none.
          int pos = buttonLabel.IndexOf(':');
          if (pos > 0)
          {
            int n = int.Parse(buttonLabel.Substring(0, pos));
            initialSelection = optionsMethodList.MethodExecuters[n - 1];
          }
        }

        var mlf = new CleanupOptionsForm(optionsMethodList.FeatureQueryOptions, optionsMethodList.Factory, optionsMethodList.MethodExecuters, initialSelection);
        if (mlf.ShowDialog(ApplicationBase.Instance.MainForm) == System.Windows.Forms.DialogResult.OK)
        {
          // The dialog's list replaces the whole previous list before the gallery is redrawn.
          optionsMethodList.MethodExecuters = mlf.GetSelectedMethodList();
          LoadMethodToGallery();
        }
      }

    }


}
