/*
 * Tracks which stages of an import have run, plus the fatal-error and confirm states, as flags
 * that start false and can be cleared together with Reset.
 */
using System;

namespace Cyvovo.Novapoint.Tools
{
    public class ImportProcessStateProperties
    {
        public Boolean IsRead;
        public Boolean IsConverted { get; set; }
        public Boolean IsTransformed { get; set; }
        public Boolean AreLocationalAttributesCreated { get; set; }
        public Boolean FatalError { get; set; }
        public Boolean InConfirm { get; set; }
        public Boolean IsDeferredAoiPerformed { get; set; }

        public ImportProcessStateProperties()
        {
            Reset();
        }

        /// <summary>
        /// Clears all seven flags, including the IsRead field. The constructor calls it, so a new
        /// instance starts with every flag false.
        /// </summary>
        public void Reset()
        {
            IsRead = false;
            IsConverted = false;
            IsTransformed = false;
            AreLocationalAttributesCreated = false;
            FatalError = false;
            InConfirm = false;
            IsDeferredAoiPerformed = false;
        }
    }
}
