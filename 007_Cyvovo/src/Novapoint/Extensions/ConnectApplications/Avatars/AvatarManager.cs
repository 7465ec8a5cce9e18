/*
 * Keeps the active model's avatars in step with avatar data: each avatar becomes two temporary
 * objects in the current QuadriModel, a point marker and a labelled image marker, both placed at
 * the avatar's position. Both objects are tracked per avatar Id in one dictionary, so later moves
 * and removals can find them. Every public operation first looks up the active model as a
 * QuadriModel and does nothing when there is none. When the first avatar is added to an empty
 * dictionary, any avatar objects still in the model are swept out first. The label image is
 * rendered to a PNG in the temp folder, and its file URI becomes the text marker's symbol.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars
{
    class AvatarManager
    {
        private readonly static log4net.ILog _log = log4net.LogManager.GetLogger(
           MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Maps avatar Id to its (marker, text marker) pair; RemoveAvatar deletes entries and
        /// AddAvatar overwrites them.
        /// </summary>
        private Dictionary<string, Tuple<AvatarObjectItem, AvatarTextObjectItem>> _avatars = new Dictionary<string, Tuple<AvatarObjectItem, AvatarTextObjectItem>>();
        internal void AddAvatar(Avatar avatar)
        {
            // A null avatar or a non-QuadriModel active model makes the call a no-op.
            if ((ApplicationBase.DataManager.ActiveModel is QuadriModel activeModel) == false || avatar == null) return;

            // An empty dictionary means nothing is tracked yet, so avatar objects found in the
            // model are removed before new ones are added.
            if (_avatars.Count == 0)
                RemoveAvatarsFromCurrentModel(activeModel);

            _log.Debug($"Adding avatar for {avatar.Name} at position ({avatar.Position.X},{avatar.Position.Y},{avatar.Position.Z})");

            var objectItem = CreateAvatarObjectItemFromParticipantDataEvent(avatar);
            var textObjectItem = CreateAvatarTextObjectItemFromParticipantDataEvent(avatar);

            activeModel.BeginUpdate();
            activeModel.TemporaryObjects.AddTemporaryObject(objectItem);
            activeModel.TemporaryObjects.AddTemporaryObject(textObjectItem);
            activeModel.EndUpdate();
            // Registers the pair only after both objects are in the model; an existing entry for
            // the same Id is replaced.
            _avatars[avatar.Id] = new Tuple<AvatarObjectItem, AvatarTextObjectItem>(objectItem,textObjectItem);
        }

        internal void MoveAvatar(Avatar avatar)
        {
            if ((ApplicationBase.DataManager.ActiveModel is QuadriModel activeModel) == false || avatar == null) return;

            _log.Debug($"Moving avatar for {avatar.Name} at position ({avatar.Position.X},{avatar.Position.Y},{avatar.Position.Z})");

            //move avatar if exists
            var tuple = _avatars.ContainsKey(avatar.Id) ? _avatars[avatar.Id] : null;
            if (tuple != null)
            {
                tuple.Item1.BeginUpdate();
                tuple.Item2.BeginUpdate();
                // Each item gets its own Point3D, and the Point setter raises a change
                // notification only if the coordinates differ.
                tuple.Item1.Point = new Point3D(avatar.Position.X, avatar.Position.Y, avatar.Position.Z);
                tuple.Item2.Point = new Point3D(avatar.Position.X, avatar.Position.Y, avatar.Position.Z);
                tuple.Item1.EndUpdate();
                tuple.Item2.EndUpdate();
            }
        }


        internal void RemoveAvatar(string id)
        {
            var activeModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            var idToRemove = id;
            // Accepts ids with an "avatar-" marker by stripping it, so both "avatar-42" and "42"
            // remove the entry keyed "42".
            if (id.Contains("avatar-")) idToRemove = id.Replace("avatar-", "");
            if (activeModel == null || _avatars.ContainsKey(idToRemove) == false) return;

            var remove = new List<TemporaryBaseObjectItem>();
            remove.Add(_avatars[idToRemove].Item1);
            remove.Add(_avatars[idToRemove].Item2);

            // Each object is removed inside its own BeginUpdate/EndUpdate pair.
            foreach (var obj in remove)
            {
                activeModel.BeginUpdate();
                activeModel.TemporaryObjects.RemoveTemporaryObject(obj);
                activeModel.EndUpdate();
            }

            // The entry is dropped only after its objects have left the model.
            _avatars.Remove(idToRemove);
        }


        /// <summary>
        /// Removes each id in turn through RemoveAvatar; null or empty arrays return at once, and
        /// unknown ids are skipped there.
        /// </summary>
        internal void RemoveAvatars(string[] ids)
        {
            if (ids == null || ids.Length == 0)
                return;

            foreach (var id in ids)
                RemoveAvatar(id);
        }

        /// <summary>
        /// Works from what the model holds rather than from the dictionary, so it also clears
        /// avatar objects this instance does not track.
        /// </summary>
        internal static void RemoveAvatarsFromCurrentModel(QuadriModel activeModel)
        {
            var remove = FindAvatarsInModel(activeModel);

            foreach (var obj in remove)
            {
                activeModel.BeginUpdate();
                activeModel.TemporaryObjects.RemoveTemporaryObject(obj);
                activeModel.EndUpdate();
            }
        }

        /// <summary>
        /// Returns an empty list for a null model; otherwise it runs a TemporaryModelQuery and
        /// keeps only the items that are avatar markers or avatar text markers.
        /// </summary>
        internal static List<TemporaryBaseObjectItem> FindAvatarsInModel(QuadriModel model)
        {
            var list = new List<TemporaryBaseObjectItem>();
            if (model == null) return list;

            var set = model.TemporaryObjects.RunTemporaryModelQuery(new TemporaryModelQuery());
            var count = set.Count;

            for (int i = 0; i < count; i++)
            {
                var ib = set.GetItem(i);

                if (ib is AvatarObjectItem AvatarObject)
                {
                    list.Add(AvatarObject);
                }
                if (ib is AvatarTextObjectItem AvatarTextObject)
                {
                    list.Add(AvatarTextObject);
                }
            }

            return list;
        }

        private AvatarObjectItem CreateAvatarObjectItemFromParticipantDataEvent(Avatar avatar)
        {
            var point3d = new Point3D(avatar.Position.X, avatar.Position.Y, avatar.Position.Z);
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            AvatarObjectItem avatarObject = new AvatarObjectItem(avatar.Id, point3d, model)
            {
                Title = avatar.Name,
                StatusColor = Color.FromArgb(0, 0, 0, 0),
                SymbolUri = new Uri($@"file:///"),
                FeatureId = "470094"
            };
            return avatarObject;
        }

        private AvatarTextObjectItem CreateAvatarTextObjectItemFromParticipantDataEvent(Avatar avatar)
        {
            var imageFile = GenerateAvatarImage(avatar);
            imageFile = imageFile.Replace('\\', '/');
            var imageUrl = $"file:///{imageFile}";
            var point3d = new Point3D(avatar.Position.X, avatar.Position.Y, avatar.Position.Z);
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            AvatarTextObjectItem avatarObject = new AvatarTextObjectItem(avatar.Id, point3d, model)
            {
                Title = avatar.Name,
                StatusColor = Color.FromArgb(0, 0, 0, 0),
                SymbolUri = new Uri(imageUrl),
                FeatureId = "470094"
            };
            return avatarObject;
        }

        /// <summary>
        /// Writes the label image to TempFolder/AVATARS/hardhat_&lt;Id&gt;.png, creating the folder
        /// if needed, so a second avatar with the same Id writes to the same file.
        /// </summary>
        private string GenerateAvatarImage(Avatar avatar)
        {
            var filename = "hardhat_" + avatar.Id + ".png";
            var filepath = System.IO.Path.Combine(NovapointConfiguration.TempFolder, "AVATARS", filename);
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(filepath));
            string reductedName = avatar.Name;
            // Names over 21 characters are cut to 18 plus "...", so a 25-character name becomes
            // exactly 21; a null name draws as empty text.
            if (reductedName != null && reductedName.Length > 21) {
                reductedName = reductedName.Substring(0, 18) + "...";
            }
            var text = reductedName ?? "";
            var position = new PointF(2, 96);

            // Draws the text in black at (2, 96) on the placeholder image, then saves a bitmap
            // copy of the result.
            using (var tempImage = Properties.Resources.hardhat_text_placeholder_light)
            {
                using (var graphics = Graphics.FromImage(tempImage))
                using (var font = new Font("Segoe UI", 26))
                    graphics.DrawString(text, font, Brushes.Black, position);

                var bitmap = new System.Drawing.Bitmap(tempImage);
                bitmap.Save(filepath);
                bitmap.Dispose();
            }

            return filepath;
        }
    }
}
