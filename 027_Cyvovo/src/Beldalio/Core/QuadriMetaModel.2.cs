#nullable disable annotations

using System.IO;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  /// <summary>
  /// The rest of QuadriMetaModel: the feature catalogue (type registry) of a model, of a type registry file, or of an
  /// installed type registry, read through a project that holds no features.
  /// </summary>
  public partial class QuadriMetaModel
  {
    /// <summary>
    /// The meta model of the type registry file <paramref name="fileName"/>.
    /// </summary>
    public QuadriMetaModel(string fileName)
    {
      QuadriProjectCreateArgs projectArgs = new QuadriProjectCreateArgs();
      projectArgs.TypeRegistryFileName = fileName;
      Initialize(QuadriProject.CreateNonPersistent(Path.GetFileNameWithoutExtension(fileName), projectArgs, null), true);
    }

    /// <summary>
    /// The meta model of the installed type registry <paramref name="persistentId"/> of <paramref name="owner"/> and
    /// <paramref name="producer"/>.
    /// </summary>
    public QuadriMetaModel(string owner, string producer, int persistentId)
    {
      QuadriProjectCreateArgs projectArgs = new QuadriProjectCreateArgs(null, persistentId, owner, producer);
      Initialize(QuadriProject.CreateNonPersistent(string.Format("{0}_{1}_{2}", owner, producer, persistentId), projectArgs, null), true);
    }

    /// <summary>
    /// The meta model of the feature catalogue of <paramref name="quadriModel"/>.
    /// </summary>
    public QuadriMetaModel(QuadriModel quadriModel)
    {
      Initialize(quadriModel.Project, false);
    }

    /// <summary>
    /// The attribute types of all the feature types of the feature catalogue, by id.
    /// </summary>
    public QuadriAttributeTypeSet AttributeTypes
    {
      get
      {
        EnsureNotDisposed();
        if (null == m_AttributeTypes)
        {
          System.Collections.Generic.SortedDictionary<int, nvdb.AttributeTypeData> attributeTypes = new System.Collections.Generic.SortedDictionary<int, nvdb.AttributeTypeData>();
          foreach (nvdb.FeatureTypeData featureType in m_Project.NativeData.TypeRegistry.FeatureTypes.Values)
          {
            foreach (nvdb.AttributeTypeData attributeType in featureType.AttributeTypes.Values)
            {
              attributeTypes[attributeType.Id] = attributeType;
            }
          }
          m_AttributeTypes = QuadriAttributeTypeSet.Create(m_Project.Model, m_Project, attributeTypes);
        }
        return m_AttributeTypes;
      }
    }

    /// <summary>
    /// The feature type groups of the feature catalogue.
    /// </summary>
    public QuadriFeatureTypeGroupCollection FeatureTypeGroups
    {
      get
      {
        EnsureNotDisposed();
        return m_Project.FeatureTypeGroups;
      }
    }

    private unsafe void Initialize(QuadriProject project, bool ownsProject)
    {
      m_Project = project;
      m_OwnsProject = ownsProject;
      m_FeatureCatalogueInfo = project.FeatureCatalogue;
      nvdb.TypeRegistryData typeRegistry = project.NativeData.TypeRegistry;
      m_objectPool = nvdb.ObjectPool.Create();
      m_TypeRegistry = nvdb.ObjectPool.Allocate<nvdb.TypeRegistry>(m_objectPool, typeRegistry);
      m_featureTypeSet = project.GetCompleteFeatureTypeSet();
      m_netElementTypeSet = QuadriNetElementTypeSet.Create(project.Model, project, typeRegistry.NetElementTypes.Values);
    }

    /// <summary>
    /// Releases the engine's objects of the meta model, and the project it made for itself.
    /// </summary>
    private unsafe void ReleaseUnmanagedResources()
    {
      nvdb.ObjectPool.Release(m_objectPool);
      m_objectPool = null;
      m_TypeRegistry = null;
      if (m_OwnsProject && null != m_Project)
      {
        m_Project.Dispose();
      }
      m_Project = null;
    }

    private QuadriFeatureTypeSet m_featureTypeSet;
    private QuadriNetElementTypeSet m_netElementTypeSet;
    private QuadriProject m_Project;
    private bool m_OwnsProject;
  }
}
