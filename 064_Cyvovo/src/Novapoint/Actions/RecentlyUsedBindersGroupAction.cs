/*
 * Keeps a menu group of recently used binders in step with RecentlyUsed.RecentlyUsedBinders and
 * exposes the same entries as recent documents. Each binder becomes a SubAction keyed by its path
 * in m_SubActions. UpdateSubActions reorders, inserts into and trims SubActionList to match the
 * source list, inside BeginUpdate/EndUpdate. Change notifications are marshalled onto the main
 * form's thread before updating. Enumeration yields the sub-actions that implement
 * IDocumentInformation, and Load/CanLoad look up a path and run its SubAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Actions
{
    public class RecentlyUsedBindersGroupAction : GroupAction, IRecentDocuments, IEnumerable<IDocumentInformation>
    {
        /// <summary>
        /// Maps each path to its SubAction, kept in step with SubActionList so existing actions and
        /// their thumbnails are reused rather than rebuilt. Entries are removed by ToolTip, which
        /// returns the same path.
        /// </summary>
        private readonly Dictionary<string, SubAction> m_SubActions = new Dictionary<string, SubAction>();

        public RecentlyUsedBindersGroupAction()
            : base(typeof(RecentlyUsedBindersGroupAction).FullName)
        {
            RecentlyUsed.RecentlyUsedBindersChanged += RecentlyUsed_RecentlyUsedBindersChanged;

            // Builds the list at construction, so the group is filled before any change event
            // arrives.
            UpdateSubActions();
        }

        private void UpdateSubActions()
        {
            var binderPathList = RecentlyUsed.RecentlyUsedBinders;
            // EndUpdate sits in finally, so an exception during the edits still closes the update
            // batch.
            BeginUpdate();
            try
            {
                // topIndex is the position the current binder must end up at; every slot below it
                // is already final.
                int topIndex = 0;
                foreach (DocumentInformation binderInfo in binderPathList)
                {
                    SubAction subAction;
                    if (m_SubActions.TryGetValue(binderInfo.Path, out subAction))
                    {
                        var curIndex = SubActionList.IndexOf(subAction);
                        // Example: [A,B,C] becomes [C,A,B]. At topIndex 0, C is found at 2,
                        // removed and inserted at 0, giving [C,A,B]. A is then at 1 and B at 2, so
                        // nothing more moves.
                        if (curIndex != topIndex)
                        {
                            if (curIndex > topIndex)
                            {
                                SubActionList.RemoveAt(curIndex);
                            }
                            SubActionList.Insert(topIndex, subAction);
                        }
                    }
                    else
                    {
                        // A binder not seen before gets a new SubAction inserted at its final
                        // position and registered under its path.
                        subAction = new SubAction(binderInfo, FullId);
                        SubActionList.Insert(topIndex, subAction);
                        m_SubActions.Add(binderInfo.Path, subAction);
                    }
                    ++topIndex;
                }

                // Entries left beyond topIndex are no longer in the recent list. They are removed
                // from the end and dropped from the map by their ToolTip, the binder path.
                while (SubActionList.Count > topIndex)
                {
                    ActionBase action = SubActionList[SubActionList.Count - 1];
                    m_SubActions.Remove(action.ToolTip);
                    SubActionList.RemoveAt(SubActionList.Count - 1);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private void RecentlyUsed_RecentlyUsedBindersChanged(object sender, EventArgs e)
        {
            // When the event comes from another thread, the update is queued on the main form with
            // BeginInvoke and this call returns. With no application or main form, or when already
            // on the UI thread, it updates directly.
            if (ApplicationBase.Instance != null)
            {
                Form mainForm = ApplicationBase.Instance.MainForm;
                if (mainForm != null)
                {
                    if (mainForm.InvokeRequired)
                    {
                        mainForm.BeginInvoke(new MethodInvoker(UpdateSubActions));
                        return;
                    }
                }
            }
            UpdateSubActions();
        }

        public class SubAction : ActionBase, IDocumentInformation
        {
            private readonly DocumentInformation m_BinderInfo;

            /// <summary>
            /// The base constructor's arguments are evaluated first, so a null binderInfo already
            /// throws inside MakeId, before this check runs.
            /// </summary>
            public SubAction(DocumentInformation binderInfo, string parentActionId)
                : base(MakeId(binderInfo), string.Empty, string.Empty, parentActionId)
            {
                if (binderInfo == null)
                {
                    throw new ArgumentNullException(nameof(binderInfo));
                }

                m_BinderInfo = binderInfo;
                Icons = CreateThumbnail(binderInfo);
            }

            #region ActionBase overrides

            /// <summary>
            /// Text and ToolTip are read-only views of the binder info; setting either throws.
            /// </summary>
            public override string Text
            {
                get => m_BinderInfo.Title;
                set => throw new InvalidOperationException("Not allowed to set Text");
            }

            public override string ToolTip
            {
                get => m_BinderInfo.Path;
                set => throw new InvalidOperationException("Not allowed to set ToolTip");
            }

            #endregion ActionBase overrides

            #region IDocumentInformation implementation

            public string Path => m_BinderInfo.Path;

            public string Title => m_BinderInfo.Title;

            public DateTime LastAccess => m_BinderInfo.LastAccess;

            #endregion IDocumentInformation implementation

            public IconHandler Thumbnail => Icons;

            public IDocumentInformation DocInfo => m_BinderInfo;

            public override void Execute()
            {
                BinderActions.OpenBinder(m_BinderInfo.Path);
            }

            public override bool IsAllowedToRun()
            {
                return ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool == null;
            }

            #region Private members

            private static string MakeId(DocumentInformation binderInfo)
            {
                if (binderInfo == null)
                {
                    throw new ArgumentNullException(nameof(binderInfo));
                }
                // The ID is the path with colons replaced, so "C:\b.x" becomes "C_\b.x".
                return binderInfo.Path.Replace(':', '_');
            }

            private static IconHandler CreateThumbnail(DocumentInformation binderInfo)
            {
                // A missing thumbnail file gives no icon rather than an error.
                string thumbnailFilename = FileHandlingPolicies.GetBinderThumbnailFilename(binderInfo.Path);
                if (!File.Exists(thumbnailFilename))
                {
                    return null;
                }
                try
                {
                    using (var bmFromStream = new Bitmap(thumbnailFilename))
                    {
                        // The clone copies the pixels so the file-loaded bitmap can be disposed.
                        // GDI+ keeps a bitmap's source file locked until that bitmap is disposed.
                        var bmClone = new Bitmap(bmFromStream);
                        return new IconHandler(null, null, bmClone, null);
                    }
                }
                catch (Exception e)
                {
                    // Any load failure is logged as a warning and the binder is listed without a
                    // thumbnail.
                    m_Log.Warn("Exception when creating bitmap from '" + thumbnailFilename
                               + "' (file possibly corrupt) => using no thumbnail for this binder in recently used binders.", e);
                    return null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Wraps the group's sub-action enumerator and skips entries that are not
        /// IDocumentInformation. Dispose and Reset pass straight through to it.
        /// </summary>
        private class DocInfoEnumerator : IEnumerator<IDocumentInformation>
        {
            private readonly IEnumerator<ActionBase> m_SubActions;

            public DocInfoEnumerator(IEnumerator<ActionBase> subActions)
            {
                if (subActions == null)
                {
                    throw new ArgumentNullException(nameof(subActions));
                }
                m_SubActions = subActions;
            }

            public void Dispose()
            {
                m_SubActions.Dispose();
            }

            public bool MoveNext()
            {
                // Advances past non-document actions and returns false once the underlying
                // enumerator is exhausted.
                while (m_SubActions.MoveNext())
                {
                    if (m_SubActions.Current is IDocumentInformation)
                    {
                        return true;
                    }
                }
                return false;
            }

            public void Reset()
            {
                m_SubActions.Reset();
            }

            public IDocumentInformation Current
            {
                get
                {
                    // Throws before the first MoveNext and after the end, when the underlying
                    // Current is not a document entry.
                    if (!(m_SubActions.Current is IDocumentInformation current))
                    {
                        throw new InvalidOperationException("No IDocumentInformation current.");
                    }
                    return current;
                }
            }

            object IEnumerator.Current => Current;
        }

        #region IRecentDocuments implementation

        public IEnumerator<IDocumentInformation> GetEnumerator()
        {
            return new DocInfoEnumerator(SubActionList.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The interface event is backed by a private event, so subscribers reach it only through
        /// IRecentDocuments.
        /// </summary>
        event EventHandler IRecentDocuments.Changed
        {
            add => RdChangedEvent += value;
            remove => RdChangedEvent -= value;
        }

        private event EventHandler RdChangedEvent;

        private void OnRecentDocumentsChanged(EventArgs e)
        {
            RdChangedEvent?.Invoke(this, e);
        }

        #endregion IRecentDocuments implementation

        protected override void OnChanged(ActionChangedEventArgs e)
        {
            base.OnChanged(e);
            // base.OnChanged runs first. Only changes flagged UserData are forwarded as
            // recent-documents changes.
            if (e.ChangeType.HasFlag(ActionChangeType.UserData))
            {
                OnRecentDocumentsChanged(EventArgs.Empty);
            }
        }

        #region IRecentDocuments implementation

        /// <summary>
        /// True only when the path is a known entry and its SubAction may run. The dictionary uses
        /// the default comparer, so the path must match exactly, including case.
        /// </summary>
        public bool CanLoad(string path)
        {
            return m_SubActions.TryGetValue(path, out var subAction) && subAction.IsAllowedToRun();
        }

        /// <summary>
        /// An unknown path or a blocked SubAction is ignored without any message.
        /// </summary>
        public void Load(string path)
        {
            if (m_SubActions.TryGetValue(path, out var subAction)
                && subAction.IsAllowedToRun())
            {
                subAction.Execute();
            }
        }
        #endregion IRecentDocuments implementation

        #region Private members

        /// <summary>
        /// The nested SubAction also uses this logger to report thumbnail load failures.
        /// </summary>
        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        #endregion
    }
}
