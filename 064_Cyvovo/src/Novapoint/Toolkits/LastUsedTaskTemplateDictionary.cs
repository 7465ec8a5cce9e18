using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Toolkits
{
   /// <summary>
   /// Represents a dictionary containing the latest task template name
   /// used for each task type.
   /// </summary>
   public class LastUsedTaskTemplateDictionary
   {
      /// <summary>
      /// Events that is triggered when the last used task template contents has changed.
      /// </summary>
      public event EventHandler Changed;

      private readonly Dictionary<string, string> m_Dictionary = new Dictionary<string, string>();

      /// <summary>
      /// Initializes a new instance of <see cref="LastUsedTaskTemplateDictionary"/>s
      /// </summary>
      /// <param name="data">The serialized contents</param>
      public LastUsedTaskTemplateDictionary(string data)
      {
         // The format is "tag|template" entries joined by ';'; entries without exactly one '|' are
         // skipped, and a later duplicate tag overwrites an earlier one.
         var parts = data?.Split(';');

         if (parts == null)
         {
            return;
         }

         foreach (var keyValueText in parts)
         {
            var keyValue = keyValueText.Split('|');
            if (keyValue.Length == 2)
            {
               m_Dictionary[keyValue[0]] = keyValue[1];
            }
         }
      }

      /// <summary>
      /// Get the latest used template name for the given task type (or
      /// <c>null</c> if no templates has been used yet).
      /// </summary>
      /// <param name="taskTypeTag">The tag of the task type whichs latest template to retrieve.</param>
      public string GetTemplate(string taskTypeTag)
      {
         if (taskTypeTag == null)
         {
            throw new ArgumentNullException(nameof(taskTypeTag));
         }
         string result = null;
         m_Dictionary.TryGetValue(taskTypeTag, out result);
         return result;
      }

      /// <summary>
      /// Sets the latest used template for a given task type.
      /// </summary>
      /// <param name="taskTypeTag">The tag of the task type to update.</param>
      /// <param name="template">The name of the task template to store as the latest used for the given task type.</param>
      public void SetTemplate(string taskTypeTag, string template)
      {
         if (taskTypeTag == null)
         {
            throw new ArgumentNullException(nameof(taskTypeTag));
         }

         // A template named the same as its task type is not stored and raises no event.
         if (string.Equals(taskTypeTag, template))
         {
            return;
         }

         m_Dictionary[taskTypeTag] = template;
         // Changed fires on every other set, even when the stored value is unchanged.
         Changed?.Invoke(this, EventArgs.Empty);
      }

      /// <summary>
      /// Serializes the state to a string.
      /// </summary>
      public string GetSerializedData()
      {
         // Tags or templates containing ';' or '|' will not read back correctly.
         return string.Join(";", m_Dictionary.Select(kvp => kvp.Key + "|" + kvp.Value));
      }
   }
}
