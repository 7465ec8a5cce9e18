/*
 * Extension methods that return a task's icon, falling back to a default image when the type
 * definition or its icon is null. For tasks whose version state is UpgradeRequired, they return a
 * copy with an upgrade overlay drawn in the top-right corner. These composited icons are cached by
 * task type tag in a lazily created static dictionary, so each tag's bitmap is built once and then
 * reused whatever definition is passed later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Beldalio.Core;


namespace Cyvovo.Novapoint.Core.UI.Utils
{
    public static class TaskIconUtils
    {
        #region Private members

        private static Image                              m_UpgradeRequiredOverlayImage;
        private static Dictionary<string, Image> m_MergedUpgradeRequiredImageByType;

        #endregion


        #region Public methods

        /// <summary>
        /// Looks up the type definition from the task's type tag, then hands it to the overload
        /// below.
        /// </summary>
        public static Image GetIcon(this QuadriTaskDefinition task)
        {
            if(task == null)
                throw new ArgumentNullException("task");

            return task.GetIcon(GenericTaskSerializer.FindTaskTypeDefinition(task.TaskTypeTag));
        }


        public static Image GetIcon(this QuadriTaskDefinition task, TaskTypeDefinition taskTypeDefinition)
        {
            if(task == null)
                throw new ArgumentNullException("task");

            // A null definition and a definition without an icon both fall back to the default
            // task image.
            Image icon = taskTypeDefinition?.Icon ?? ConfigurationResources.task_default_16;

            if(task.GetTaskVersionState() != TaskVersionState.UpgradeRequired)
                return icon;

            Dictionary<string, Image> mergedImageByType = m_MergedUpgradeRequiredImageByType ?? (m_MergedUpgradeRequiredImageByType = new Dictionary<string, Image>());

            Image mergedIcon;

            if(mergedImageByType.TryGetValue(task.TaskTypeTag, out mergedIcon))
                return mergedIcon;

            mergedIcon = new Bitmap(icon.Width, icon.Height);

            using(Graphics grfx = Graphics.FromImage(mergedIcon))
            {
                grfx.Clear(Color.Transparent);
                grfx.DrawImage(icon, new Rectangle(0, 0, icon.Width, icon.Height));

                Image overlayIcon = GetUpradeRequiredOverlayImage();
                // Right-aligns the overlay; for example, a 32-wide base icon with a 16-wide
                // overlay places it at x = 16.
                int overlayX = mergedIcon.Width - overlayIcon.Width;

                grfx.DrawImage(overlayIcon, new Rectangle(overlayX, 0, overlayIcon.Width, overlayIcon.Height));
            }

            mergedImageByType.Add(task.TaskTypeTag, mergedIcon);

            return mergedIcon;
        }

        #endregion


        #region Private methods

        private static Image GetUpradeRequiredOverlayImage()
        {
            return m_UpgradeRequiredOverlayImage ?? (m_UpgradeRequiredOverlayImage = ConfigurationResources.Overlay_State_Upgrade_16);
        }

        #endregion
    }
}
