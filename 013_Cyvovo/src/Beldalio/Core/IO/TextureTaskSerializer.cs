using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

// ReSharper disable once CheckNamespace
namespace Cyvovo.Beldalio.Core.IO
{
  /// <summary>
  /// Describes a texture task.
  /// </summary>
  /// <remarks>
  /// <para>Note 1: This class is a thin typesafe wrapper around QuadriTaskDefinition.</para>
  /// <para>Note 2: In contrast to what is done in other serializer classes, CreateTextureTask() is not
  /// a factory method, because this task type is intended to be created during the execution of
  /// even seemingly unrelated tasks (developed by other vendors).</para>
  /// </remarks>
  public sealed class TextureTaskSerializer : TaskSerializerBase
  {
    /// <summary>
    /// The tag of this task type (all attachment resources (files) are children of the property TextureFiles).
    /// </summary>
    public const string TAG = "Texture";
    /// <summary>
    /// Kept only so that the obsolete TextureFile getter can still read tasks that stored a single
    /// file; it is not listed in InitializeDefinition, so new task definitions never expose it.
    /// </summary>
    private static readonly TaskPropertyDefinition m_TextureFilePropertyDefinition = new TaskPropertyDefinition(
        "TextureFile",
        "Old Texture File",
        "This property is deprecated. Use TextureFiles instead",
        TaskPropertyType.Attachment, false, false);
    private static readonly TaskPropertyDefinition m_TextureFilesPropertyDefinition = new TaskPropertyDefinition(
        "TextureFiles",
        Resources.TEXTURE_FILES_PROPERTY_CAPTION,
        Resources.TEXTURE_FILES_PROPERTY_DESCRIPTION,
        TaskPropertyType.AttachmentList, true, true);

    /// <summary>
    /// Gets the name of the texture file.
    /// </summary>
    [Obsolete("Use TextureFiles instead")]
    public string TextureFile { get { return GetFullPathOfAttachment(m_TextureFilePropertyDefinition); } }
    /// <summary>
    /// Gets the names of the texture files.
    /// </summary>
    public string[] TextureFiles { get { return GetFullPathOfAttachments(m_TextureFilesPropertyDefinition); } }


    /// <summary>
    /// Applies the specified properties to this TextureTaskSerializer.
    /// </summary>
    /// <param name="fullFileName">The full file name of a file containing the 3D texture, or null if this
    /// task should have no texture files.</param>
    /// <remarks>The Copyright flag will be preserved by this method (i.e. copyrighted resources will not
    /// be copied in this method).</remarks>
    [Obsolete("Use ApplyTextureFiles instead")]
    public void ApplyTextureFile(string fullFileName)
    {
      // A single name is wrapped in a one-element array and null is passed through unchanged, so
      // both overloads reach the same attachment property.
      ApplyTextureFiles(fullFileName != null ? new string[] {fullFileName} : null);
    }
    /// <summary>
    /// Applies the specified properties to this TextureTaskSerializer.
    /// </summary>
    /// <param name="fullFileNames">The full file names of a set of files containing the 3D texture, or null
    /// if this task should have no texture files.</param>
    /// <remarks>The Copyright flag will be preserved by this method (i.e. copyrighted resources will not
    /// be copied in this method).</remarks>
    public void ApplyTextureFiles(string[] fullFileNames)
    {
      ApplyAttachments(fullFileNames, m_TextureFilesPropertyDefinition);
    }

    /// <summary>
    /// Applies the specified texture files to this task and maps their file names to task resource paths.
    /// </summary>
    /// <param name="textureFiles">The texture files to be used as textures.</param>
    /// <returns>
    /// A <see cref="Dictionary" /> map from file name to task resource path string (relative to the task).
    /// </returns>
    /// <exception cref="System.IO.FileNotFoundException">One or more texture files could not be found</exception>
    /// <exception cref="System.ArgumentException">There can not be two texture files with the same file name in the same task</exception>
    public Dictionary<string, string> ApplyTexturesAndGetTaskResourceUriMap(string[] textureFiles)
    {
      if (textureFiles == null) { throw new ArgumentNullException(nameof(textureFiles)); }

      // Every file is checked for existence before anything is applied, so a missing file leaves
      // the task's attachments untouched.
      string firstMissingTextureFile = textureFiles.FirstOrDefault(f => !File.Exists(f));
      if (firstMissingTextureFile != null) { throw new FileNotFoundException("One or more texture files could not be found", firstMissingTextureFile); }
      // Names are compared ignoring case, so "Road.png" and "road.PNG" count as the same file name
      // and the second one is rejected.
      var fileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

      foreach (string fullFileName in textureFiles)
      {
        // Null entries are skipped here but still reach ApplyTextureFiles below, and they get no
        // entry in the returned map.
        if (fullFileName == null) { continue; }
        if (!File.Exists(fullFileName)) { throw new FileNotFoundException("One or more texture files could not be found", fullFileName); }

        // Check that this is not the second file with this name,
        // Tasks don't support that the same file being added to different directories
        // Might be a bit too strict, but relatively easy to change to check for the same content instead
        var fileName = Path.GetFileName(fullFileName);
        // Attachments are keyed by bare file name, so two paths such as "a\x.png" and "b\x.png"
        // would collide inside the task.
        if (!fileNames.Add(fileName)) { throw new ArgumentException("There can not be two texture files with the same file name in the same task (" + fileName + ")", nameof(textureFiles)); }
      }

      // Files are applied only after every check has passed, so an exception in the loop above
      // never leaves a partly applied set.
      ApplyTextureFiles(textureFiles);

      // The map uses the same case-insensitive comparer as the name set, so callers can look up a
      // name in any casing.
      var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

      QuadriTaskDefinition definition = CurrentTaskDefinition;
      // The keys are bare file names, not the full paths passed in, and each one maps to a
      // resource path relative to the task definition.
      foreach (string fileName in fileNames)
      {
        result.Add(fileName, QuadriTaskTree.MakeTaskResourceUri(definition, fileName));
      }

      return result;
    }

    /// <summary>
    /// Creates a texture task.
    /// </summary>
    /// <param name="taskParent">The task parent.</param>
    /// <param name="taskName">Name of the task.</param>
    /// <param name="textureFiles">The texture files to be used as textures.</param>
    /// <param name="task">The texture task.</param>
    /// <returns>
    /// A <see cref="Dictionary" /> map from file name to task resource path string (relative to the task).
    /// </returns>
    /// <exception cref="System.ArgumentNullException">taskParent</exception>
    public static Dictionary<string, string> CreateTextureTask(ITaskFolder taskParent, string taskName, string[] textureFiles, out QuadriTaskDefinition task)
    {
      if (taskParent == null) { throw new ArgumentNullException(nameof(taskParent)); }

      // NOTE: It is important that the first lines in this method does not need to be changed in order for future versions to work with this version
      //       We should never change the validation mechanism used by automated scripts
      TextureTaskSerializer textureTaskSerializer = new TextureTaskSerializer();
      // A blank or whitespace task name falls back to the task type's display name.
      QuadriTaskDefinition textureTask = taskParent.CreateTaskDefinition(textureTaskSerializer.Definition, string.IsNullOrWhiteSpace(taskName) ? textureTaskSerializer.Definition.Name : taskName);
      try
      {
        // The execution is created before the textures are applied, because applying attachments
        // works through CurrentTaskDefinition.
        TaskPerformerHelper.CreateTaskExecution(textureTask, textureTaskSerializer);
        Dictionary<string, string> result = textureTaskSerializer.ApplyTexturesAndGetTaskResourceUriMap(textureFiles);
        task = textureTask;
        return result;
      }
      catch (Exception)
      {
        // The newly created task is deleted on any failure, so a failed call leaves no half-built
        // task under the parent; the original exception is then rethrown unchanged.
        textureTask.Delete();
        throw;
      }
    }

    /// <summary>
    /// Creates a texture task.
    /// </summary>
    /// <param name="taskParent">The task parent.</param>
    /// <param name="taskName">Name of the task.</param>
    /// <param name="textureFiles">The texture files to be used as textures.</param>
    /// <returns>A <see cref="Dictionary" /> map from file name to task resource path string (relative to the task).</returns>
    public static Dictionary<string, string> CreateTextureTask(ITaskFolder taskParent, string taskName, string[] textureFiles)
    {
      // The created task is discarded; only the resource map is returned.
      QuadriTaskDefinition task = null;
      return CreateTextureTask(taskParent, taskName, textureFiles, out task);
    }

    /// <summary>
    /// Initialized the definition for this task type.
    /// </summary>
    /// <returns>The task type definition.</returns>
    protected override TaskTypeDefinition InitializeDefinition()
    {

      // Only TextureFiles is registered; the deprecated TextureFile definition is kept out of new
      // task type definitions on purpose.
      var properties = new List<TaskPropertyDefinition> {
        m_TextureFilesPropertyDefinition,
      };

      TaskTypeDefinition taskDefinition = new TaskTypeDefinition(TAG,
          Resources.TextureTaskSerializer_NAME,
          Resources.TextureTaskSerializer_DESCRIPTION,
          ConfigurationResources.TextureIcon_16,
          properties,
          null, // childPermissionRules
          false, // allowQuit
          new Version("1.10")
          );
      return taskDefinition;
    }
  }
}
