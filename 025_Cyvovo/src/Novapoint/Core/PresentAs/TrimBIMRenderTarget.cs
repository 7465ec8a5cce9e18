/*
 * Collects the objects handed to it during a render pass into a TrimBimModelBuilder and writes the
 * result as one binary file at FilePath. BeginRendering creates the builder. Callers then get
 * entity, layer and texture handles through GetEntityHandle, the two CreateLayerHandle overloads
 * and GetTexture. EndRendering serializes the builder, writes the file and drops the builder. Each
 * handle is cached in a dictionary keyed by item, layer name, texture path or CRS id pair, so a
 * repeated request returns the first handle. Creating an entity also registers its coordinate
 * reference system once per id pair, fetches a JXL coordinate-system document from a web service
 * for it, and turns the item's attributes and classification codes into named property sets bound
 * to that entity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Core.UI.OSG;
using log4net;
using Cyvovo.Novapoint.Core.IO;
using Quadri.GeodeticParameters;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Cyvovo.Novapoint.Core.UI;
using LineStyle = Brimeto.Technology.TrimBim.LineStyle;
using Vector3 = Tekla.Common.Geometry.Vector3;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// The handle caches held by this class belong to the instance and are left in place by
    /// EndRendering, which only drops the builder.
    /// </summary>
    public class TrimBIMRenderTarget : IRenderTarget
    {
        /// <summary>
        /// When set, the FeatureId property is translated through GetOldId before it is written;
        /// when null, the item's current feature id is written unchanged.
        /// </summary>
        public QuadriFeatureIdList ObjectIdMapping;
        private Tekla.Common.Geometry.Vector3 m_CustomOrigin;
        private bool m_UseCustomOrigin;
        /// <summary>
        /// Stays null until the CancelRendering getter is first read, which then stores a
        /// DefaultCancelRenderingImpl here.
        /// </summary>
        private CancelRendering m_CancelRendering;
        /// <summary>
        /// BeginRendering or the ModelBuilder getter creates this and EndRendering sets it to null.
        /// GetProduct, ProcessCRS, ProcessAttributes and SetIfcMaterialPropertySet use the field
        /// directly, so they rely on a builder already existing.
        /// </summary>
        private TrimBimModelBuilder m_TrimBIMBuilder;
        /// <summary>
        /// Created on the first item that reaches the classification step in ProcessAttributes,
        /// then reused for every later item.
        /// </summary>
        private ObjectCodeIndexWrapper m_CodeIndex;
        /// <summary>
        /// Per model, the task definitions whose TaskTypeTag equals the FieldCodeSetTaskSerializer
        /// tag. Each model's list is computed once and reused for all of that model's items.
        /// </summary>
        private Dictionary<IModel, List<QuadriTaskDefinition>> m_FieldCodeSetDefinitionsByModel;

        private static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool ExportAttributes { get; set; } = true;
        public string LayerPrefix { get; set; } = string.Empty;

        public TrimBIMRenderTarget()
        {
        }

        public void BeginRendering()
        {
            // Replaces any builder left over from an earlier pass, so everything added before this
            // call is dropped from the next file.
            m_TrimBIMBuilder = new TrimBimModelBuilder();
        }

        public void EndRendering()
        {
            try
            {
                // Turns everything added to the builder since it was created into a single
                // FlatBuffers byte array.
                byte[] res = new Brimeto.Technology.TrimBim.Builder.FlatBuffers.ModelSerializer(m_TrimBIMBuilder).Serialize();
                // FilePath must include a directory part, because EnsureFolder creates the folder
                // that contains the file.
                EnsureFolder(FilePath);
                File.WriteAllBytes(FilePath, res);
            }
            catch (Exception ex)
            {
                // Failures in serialization, folder creation or writing are logged to both the
                // user log and the class log instead of being thrown. The caller therefore gets no
                // exception when the file was not written.
                ApplicationBase.GetUserLogger(GetType()).ErrorFormat(Resources.FailedWritingFile, FilePath, ex.Message);
                m_Log.Error(ex);
            }
            // This runs whether or not writing succeeded, so the next ModelBuilder access starts a
            // new, empty builder.
            m_TrimBIMBuilder = null;
        }
        
        /// <summary>
        /// Set on the first GetProduct call and returned by every later call. Every entity created
        /// by GetEntityHandle is bound to this one product.
        /// </summary>
        private ProductHandle m_ProductHandle;
        /// <summary>
        /// A product handler representinge Quadri, with novapoint revision, release name and revision date
        /// </summary>
        /// <returns></returns>
        public ProductHandle GetProduct()
        {
            // The owner, history and product records are created in the builder only once; later
            // calls return the stored handle.
            if (m_ProductHandle == null)
            {
                string NPRevision;

                NPRevision = NovapointConfiguration.GetNovapointRevision();
                if (String.IsNullOrEmpty(NPRevision))
                    NPRevision = "";

                string NPrelease;

                NPrelease = NovapointConfiguration.GetNovapointReleaseName();
                if (String.IsNullOrEmpty(NPrelease))
                    NPrelease = "";


                string NPrevisionDate;

                NPrevisionDate = NovapointConfiguration.GetNovapointReleaseDate();
                if (String.IsNullOrEmpty(NPrevisionDate))
                    NPrevisionDate = "";

                // Each value has already been turned into a non-null string, so trimming here
                // cannot fail and the constructors below never receive null.
                NPRevision = NPRevision.Trim();
                NPrelease = NPrelease.Trim();
                NPrevisionDate = NPrevisionDate.Trim();

                // Only two owner fields are filled: the release name and an application text that
                // embeds the revision. Every other owner field is an empty string.
                Owner owner = new Owner("", "", "", "", "", "", "", "", "", NPrelease, string.Format("Quadri for Windows (rev {0})", NPRevision), "");
                // Both history timestamps take the UTC time of the first GetProduct call.
                History history = new History(OwnerHistoryState.READONLY, OwnerHistoryChangeAction.ADDED, DateTime.UtcNow, DateTime.UtcNow);
                OwnerHandle ownerHandle = m_TrimBIMBuilder.ProductInformationBuilder.AddOwner(owner);
                HistoryHandle historyHandle = m_TrimBIMBuilder.ProductInformationBuilder.AddHistory(history);
                // The product record reuses the release name and takes the release date, with the
                // last field empty.
                m_ProductHandle = m_TrimBIMBuilder.ProductInformationBuilder.AddProduct(ownerHandle, historyHandle, NPrelease, NPrevisionDate, "");
            }
            return m_ProductHandle;
        }

        private void EnsureFolder(string fullPathFileName)
        {
            //strip filename
            string folderPath = Path.GetDirectoryName(fullPathFileName);
            // CreateDirectory creates every missing level of the path and does nothing when the
            // folder already exists.
            Directory.CreateDirectory(folderPath);
        }	

        /// <summary>
        /// One entity handle per item. GetEntityHandle fills this, so later requests for the same
        /// item reuse the entity instead of adding a second one.
        /// </summary>
        private Dictionary<IObjectItem, EntityHandle> m_EntityHandles = new Dictionary<IObjectItem, EntityHandle>();
        /// <summary>
        /// Maps the final layer name to its handle and is shared by both CreateLayerHandle
        /// overloads. A rule-based name and a task-prefixed name that come out equal therefore
        /// share one layer.
        /// </summary>
        private Dictionary<string, LayerHandle> m_LayerHandles = new Dictionary<string, LayerHandle>();

        /// <summary>
        /// Per item, maps a property-set name to its builder. Values added under the same set name
        /// for one item all accumulate in the same builder.
        /// </summary>
        private Dictionary<IObjectItem, Dictionary<string, IPropertySetBuilder>> m_PropertySetBuilders = new Dictionary<IObjectItem, Dictionary<string, IPropertySetBuilder>>();
        /// <summary>
        /// Keyed by the texture path string exactly as passed. Two different spellings of the same
        /// file each get their own texture entry.
        /// </summary>
        private Dictionary<string, uint> m_Textures = new Dictionary<string, uint>();
        /// <summary>
        /// Keyed by the (projected id, vertical id) pair. Each distinct pair gets one MapConversion
        /// and one JXL metadata entry.
        /// </summary>
        private Dictionary<KeyValuePair<int, int>, MapConversion> m_MapConversions = new Dictionary<KeyValuePair<int, int>, MapConversion>();

        public static float MetallicValue = 0.04f;
        public static float RoughnessValue = 0.9f;

        /// <summary>
        /// Builds the layer name from the nearest drawing-rule node with non-empty text, found by
        /// walking up from the handler's own node. The handler name and any LayerPrefix are then
        /// added, and the resulting handle is cached by that name.
        /// </summary>
        internal LayerHandle CreateLayerHandle(IRenderHandler rh)
        {
            IRuleNode currentNode = rh.DrawingRuleNode;
            string layerName = "";
            // Climbs through Parent until a node has text. If no node up to the root has text,
            // layerName stays empty.
            while (currentNode != null)
            {
                if (string.IsNullOrEmpty(currentNode.Text))
                {
                    currentNode = currentNode.Parent;
                    continue;
                }
                else
                {
                    layerName = currentNode.Text;
                    break;
                }
            }
            // Example: node text "Roads" and handler name "Centre" give "Roads(Centre);". With
            // LayerPrefix "A_" this becomes "A_Roads(Centre);". With no node text it becomes
            // "(Centre);".
            layerName = layerName + "(" + rh.Name + ");";
            if(!String.IsNullOrEmpty(LayerPrefix))
            {
                layerName = LayerPrefix + layerName;
            }
            // The first request for a name adds the layer to the builder; repeated names reuse
            // that handle.
            if (!m_LayerHandles.ContainsKey(layerName))
            {
                m_LayerHandles[layerName] = ModelBuilder.GeometryBuilder.LayerBuilder.Add(layerName);
            }
            return m_LayerHandles[layerName];
        }

        public bool UseTaskNameAsLayerPrefix { get; set; }

        /// <summary>
        /// When UseTaskNameAsLayerPrefix is on and the object is a QuadriFeatureItem with at least
        /// one task, returns a layer named after that task. Otherwise it returns baseLayer
        /// unchanged.
        /// </summary>
        internal LayerHandle CreateLayerHandle(LayerHandle baseLayer, IObjectItem obj)
        {
            string taskLayerName = null;
            if (UseTaskNameAsLayerPrefix)
            {
                QuadriFeatureItem featureItem = obj as QuadriFeatureItem;
                if (featureItem != null)
                {
                    var tasks = featureItem.Model.TaskTree.GetTaskDefinitions(featureItem.FeatureId);
                    if (tasks != null && tasks.Count > 0)
                    {
                        // Only the first task definition is used. Example: task "Bridge" with base
                        // layer "Roads(Centre);" gives "Bridge_Roads(Centre);".
                        taskLayerName = tasks[0].Name + "_" + baseLayer.LayerName;
                    }
                }
                if(taskLayerName != null)
                {
                    // Shares m_LayerHandles with the other overload, so a name that overload has
                    // already created is reused here.
                    if(!m_LayerHandles.TryGetValue(taskLayerName, out LayerHandle layerHandle))
                    {
                        layerHandle = ModelBuilder.GeometryBuilder.LayerBuilder.Add(taskLayerName);
                        m_LayerHandles.Add(taskLayerName, layerHandle);
                    }
                    return layerHandle;
                }
            }
            
            // Reached when the option is off, the object is not a QuadriFeatureItem, or it has no
            // task definitions.
            return baseLayer;
        }

        public TrimBimModelBuilder ModelBuilder
        {
            get
            {
                // Lazily creates the builder, so reading this property before BeginRendering or
                // after EndRendering still returns a usable, empty builder.
                m_TrimBIMBuilder = m_TrimBIMBuilder ?? new TrimBimModelBuilder();
                return m_TrimBIMBuilder;
            }
        }
       
        public DrawingArea DrawingArea { get; set; }
        public ViewportBase Viewport { get; set; }
        /// <summary>
        /// Static visibility filter that removes objects that are occluded by the terrain
        /// </summary>
        public OcclusionRenderFilter OcclusionRenderFilter { get; set; }
        public double TerrainTexturePixelSize { get; set; }
        /// <summary>
        /// The default texture size is 1024 by 1024 unless a caller sets another size.
        /// </summary>
        public System.Drawing.Size TerrainTextureSize = new Size(1024, 1024);
        public VRPresentationTaskSerializer.ImageResolutionConcepts TerrainTexturePixelSizeMode { get; internal set; }
        public CancelRendering CancelRendering
        {
            get
            {
                // Lazy default, so callers can always call through CancelRendering without a null
                // check. Assigning null brings the default back on the next read.
                if (m_CancelRendering == null)
                {
                    m_CancelRendering = new DefaultCancelRenderingImpl();
                }
                return m_CancelRendering;
            }
            set
            {
                m_CancelRendering = value;
            }
        }
        public Tekla.Common.Geometry.Vector3 CustomOrigin
        {
            get
            {
                return m_CustomOrigin;
            }
            set
            {
                m_CustomOrigin = value;
            }
        }
        public bool UseCustomOrigin
        {
            get
            {
                return m_UseCustomOrigin;
            }
            set
            {
                m_UseCustomOrigin = value;
            }
        }
        public DrawingRuleTreeNode DrawingRuleTree { get; set; }
        public string FilePath { get; set; }
        public bool ExportClassificationData { get; internal set; }

        /// <summary>
        /// Creates the entity for an item on first request and returns the cached handle
        /// afterwards. Creation registers the item's CRS first, then adds the entity, writes its
        /// property sets and binds the shared product to it.
        /// </summary>
        public EntityHandle GetEntityHandle(IObjectItem item)
        {
            if (!m_EntityHandles.ContainsKey(item))
            {
                // ProcessCRS reaches m_TrimBIMBuilder directly when it finds a CRS key it has not
                // seen, so a builder must already exist at this point.
                ProcessCRS(item);
                // The entity gets the item's GUID and class name. Its placement keeps the unit X,
                // Y and Z axes and is only translated by ComputeGlobalPlacement.
                EntityHandle entityHandle = ModelBuilder.EntityBuilder.Add(new EntityInformation(new GuidIdentifier(toGuid(item)), toClassName(item), 
                                    new Tekla.Common.Geometry.AffineTransform3(UnitVector3.UnitX, UnitVector3.UnitY, UnitVector3.UnitZ, this.ComputeGlobalPlacement(item))));
                // The handle is cached before attributes are processed, so later calls for this
                // item skip the whole creation branch.
                m_EntityHandles[item] = entityHandle;

                ProcessAttributes(entityHandle, item);
                m_TrimBIMBuilder.ProductInformationBuilder.AddBinding(entityHandle, GetProduct());
            }
            return m_EntityHandles[item];
        }

        /// <summary>
        /// QuadriModel items take the CRS of their project, and TerrainModel items take their
        /// ProjectCrsData. Items of any other model type get null, so no CRS is registered for
        /// them.
        /// </summary>
        private ICrsData ExtractCRSData(IObjectItem item)
        {
            IModel modelOfItem = item.Model;

            if (modelOfItem is QuadriModel)
            {
                return ((modelOfItem as QuadriModel).Project as QuadriProjectBase).CRS;
            }
            else if (modelOfItem is TerrainModel)
            {
                return ((modelOfItem as TerrainModel).ProjectCrsData);
            }

            return null;
        }

        /// <summary>
        /// Registers one MapConversion and one JXL metadata entry per distinct (projected,
        /// vertical) CRS id pair. A pair is registered only when at least one of its ids is
        /// non-zero.
        /// </summary>
        private void ProcessCRS(IObjectItem item)
         {
            ICrsData crsData = ExtractCRSData(item);
            if (crsData == null) return;
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(crsData.ProjectedCrsId, crsData.VerticalCrsId);

            // When the CRS data carries no ids, the EPSG ids from GetInfo are used instead. A
            // missing projection or vertical part counts as 0.
            if (key.Key == 0 && key.Value == 0)
            {
                //Fallback
                var info = crsData.GetInfo();
                key = new KeyValuePair<int, int>(info?.Projection?.EpsgId ?? 0, info?.Vertical?.EpsgId ?? 0);
            }

            // If both ids are still 0, nothing is registered or cached, so the same check runs
            // again for the next item of that model.
            if (key.Key == 0 && key.Value == 0)
            {
                //no export works in this case so do a "no cache" return (nothing to cache)
                return;
            }

            // Only a pair not seen before builds a conversion and performs the web lookup.
            if (!m_MapConversions.ContainsKey(key))
            {
                // The projected parameters are looked up by the CRS library and the projected id.
                // When nothing is found, no map projection name is derived.
                var p = GeodeticParametersContainer.Create(GeodeticParametersContainer.CreateOptions.Projected).FindProjectedGeodeticParameter(crsData.Library, key.Key, true);
                string OgcWKT = p == null ? null : p.ToString();
                String mapProjection = "";
                string epgs = $"EPSG:{key.Key}";
                string vEpgs;

                if (!String.IsNullOrEmpty(OgcWKT))
                {
                    // Text that does not mention EPSG is replaced by the parameter's own text with
                    // "EPSG:" in front of it.
                    if (!OgcWKT.Contains("EPSG"))
                    {
                        OgcWKT = $"EPSG:{p}";
                    }
                    //EPSG:ETRS89-DK-UTM32-Euref89/UTM Zone 32Nww
                    //TM32Nww 
                    string[] spl = OgcWKT.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    // The projection name is the second '/'-separated part, cut before its first
                    // '(' when it has both parentheses. Example: "A/B (C)" gives "B"; text without
                    // '/' leaves the name empty.
                    if (spl.Length>1)
                    {
                        string espgRef = spl[1];
                        if (espgRef.Contains("(") && espgRef.Contains(")"))
                            espgRef = espgRef.Substring(0, espgRef.IndexOf("(")).Trim();
                        mapProjection = espgRef;
                    }
                }

                // The vertical reference is written only for a positive vertical id; otherwise it
                // stays empty.
                vEpgs = key.Value > 0 ? string.Format("EPSG:{0}", key.Value) : "";

                // The same "EPSG:" text built from the projected id fills two of the reference
                // fields. The unit is given as METRE.
                MapConversion conversion = new MapConversion(new Vector3(0, 0, 0), 0, 0, 0, 1, 0, 1, epgs, epgs, "", vEpgs, "", mapProjection, "METRE", 1.0);

                // The conversion is cached before the JXL lookup, so a failed lookup is not
                // retried for the same pair during this instance's life.
                m_MapConversions[key] = conversion;
                m_TrimBIMBuilder.MapConversionBuilder.Add(conversion);


                try
                {
                    m_Log.Info("Embedding JXL into Trimbim model");

                    // The projected id names the metadata entry and is used for the EPSG lookup.
                    // When only the vertical id was non-zero, this value is 0.
                    int numtValue = key.Key;

                    //add jxl to modal
                    String jxlApiKey = "<JXL_API_KEY>";

                    String csibBase64 = crsData.GetCsibBase64();
                    // CSIB data, when the CRS can supply it, is preferred over the plain EPSG code
                    // for finding the coordinate system.
                    String jxlFileText = !String.IsNullOrEmpty(csibBase64)
                        ? GetJxlFileByCsibBase64(jxlApiKey, csibBase64)
                        : GetJxlFileByEpsgCode(jxlApiKey, numtValue);
                    
                    // Example: projected id 1234 stores the JXL text under the key
                    // "EPSG:1234-JXL".
                    m_TrimBIMBuilder.MetadataBuilder.Add($"EPSG:{numtValue}-JXL", jxlFileText);
                    m_Log.Info($"EPSG:{numtValue}-JXL" + " -> " + jxlFileText);
                }
                catch (JxlFileException e)
                {
                    m_Log.Error("JXL string could not be retrieved", e);
                }
            }
        }

        /// <summary>
        /// Reads the setting on every access and treats any casing of "true" as enabled.
        /// </summary>
        public static bool ExportObjectsWithUndefinedZValues => OsgWindow3DSettings.Default.ShowFeaturesWithUndefinedZ.ToLower() == "true";
        /// <summary>
        /// Read from the settings on every access rather than stored in a field.
        /// </summary>
        public static double UNDEFINED_Z_VALUE => OsgWindow3DSettings.Default.UndefinedZSubstitute;
        public static uint MaxVertexCount = 5461;
        /// <summary>
        /// Returns the translation used for each entity's placement. With UseCustomOrigin set, this
        /// is always the zero vector; otherwise it is the centre of the item's model bounding box.
        /// </summary>
        public Vector3 ComputeGlobalPlacement(IObjectItem item)
        {
            if (UseCustomOrigin)
            {
                return new Tekla.Common.Geometry.Vector3(0.0, 0.0, 0.0);
            }
            else
            {
                // A model without a bounding box falls back to a default BoundingBox3D, whose
                // Center is then used.
                Point3D pp = (item.Model.BoundingBox ?? new BoundingBox3D()).Center;

                return new Tekla.Common.Geometry.Vector3(pp.X, pp.Y, pp.Z);
            }
        }

        /// <summary>
        /// Returns the builder's texture index for an image file, loading and adding the image only
        /// once per path string. A missing file returns uint.MaxValue rather than throwing.
        /// </summary>
        public uint GetTexture(string textureFile)
        {
            if (!File.Exists(textureFile))
            {
                // uint.MaxValue is the "no texture" result, and it is not cached, so the file is
                // checked again on the next call.
                return uint.MaxValue;
            }
            if (!m_Textures.ContainsKey(textureFile))
            {
                using (var image = System.Drawing.Image.FromFile(textureFile) as Bitmap)
                {
                    using (MemoryStream pngStream = new MemoryStream())
                    {
                        // Whatever format the source image has, it is re-encoded as PNG in memory
                        // and reloaded as a new Bitmap before it is handed to the material
                        // builder.
                        image.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                        pngStream.Seek(0, SeekOrigin.Begin);
                        Bitmap originalTex = new Bitmap(pngStream);

                        // Only the texture index is kept; a second call for the same path returns
                        // it without touching the file.
                        m_Textures[textureFile] = ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(originalTex).TextureIndex;
                    }
                }
            }
            return m_Textures[textureFile];
        }

        /// <summary>
        /// Returns the one builder for the given item and set name, creating both the per-item
        /// dictionary and the builder when they are missing.
        /// </summary>
        private IPropertySetBuilder GetPropertySetBuilder(QuadriFeatureItem item, string propertySetName)
        {
            if (!m_PropertySetBuilders.ContainsKey(item))
            {
                m_PropertySetBuilders[item] = new Dictionary<string, IPropertySetBuilder>();
            }
            Dictionary<string, IPropertySetBuilder> propertySetBuilders = m_PropertySetBuilders[item];
            if (!propertySetBuilders.ContainsKey(propertySetName))
            {
                propertySetBuilders[propertySetName] = m_TrimBIMBuilder.PropertiesBuilder.CreatePropertySetBuilder(propertySetName);
            }

            return propertySetBuilders[propertySetName];
        }

        /// <summary>
        /// Writes an item's property sets and binds each of them to its entity. Only
        /// QuadriFeatureItem objects get sets; other items return at the final check without any.
        /// </summary>
        private void ProcessAttributes(EntityHandle entityHandle, IObjectItem item)
        {
            List<EntityHandle> entityHandles = new List<EntityHandle>();
            entityHandles.Add(entityHandle);

            QuadriFeatureItem qItem = item as QuadriFeatureItem;
            if (qItem != null)
            {
                // The GUID is added to the general "Properties" set only when the item has a
                // non-empty GUID.
                if (qItem.Guid != Guid.Empty)
                {
                    GetPropertySetBuilder(qItem, "Properties").AddStringValue("GUID", qItem.Guid.ToString());
                }

                // FeatureTypeId, FeatureName and FeatureId are always written here.
                // FeatureTypeName is written only when ExportAttributes is on.
                IPropertySetBuilder internalAttrs = GetPropertySetBuilder(qItem, "QuadriInternalAttributes");
                if (ExportAttributes)
                    internalAttrs.AddStringValue("FeatureTypeName", qItem.FeatureTypeName);
                internalAttrs.AddStringValue("FeatureTypeId", qItem.FeatureTypeId.ToString());
                internalAttrs.AddStringValue("FeatureName", qItem.Name);
                int featureId = qItem.FeatureId;
                if (ObjectIdMapping != null)
                {
                    try
                    {
                        // When the mapping throws QuadriModelException, the item's current feature
                        // id is written instead.
                        featureId = ObjectIdMapping.GetOldId(featureId);
                    }
                    catch (QuadriModelException)
                    {
                        // ignore
                    }
                }
                internalAttrs.AddStringValue("FeatureId", featureId.ToString());

                if (ExportAttributes)
                {
                    int attrIndex;

                    // Each top-level attribute is written by ProcessAttribute with an empty
                    // prefix; nested values get prefixes from there.
                    for (attrIndex = 0; attrIndex < qItem.Attributes.Count; attrIndex++)
                    {
                        ProcessAttribute(qItem, qItem.Attributes.GetAttributeAt(attrIndex), "");
                    }
                    // Classification data

                    if (m_CodeIndex == null)
                    {
                        m_CodeIndex = new ObjectCodeIndexWrapper();
                    }

                    if (m_FieldCodeSetDefinitionsByModel == null)
                    {
                        m_FieldCodeSetDefinitionsByModel = new Dictionary<IModel, List<QuadriTaskDefinition>>();
                    }
                    // Field code set definitions are collected per model even when
                    // ExportClassificationData is off, and the list is reused for later items of
                    // that model.
                    if (!m_FieldCodeSetDefinitionsByModel.ContainsKey(qItem.Model))
                    {
                        FieldCodeSetTaskSerializer tmpTaskSerializer = new FieldCodeSetTaskSerializer();
                        List<QuadriTaskDefinition> defs = qItem.Model.TaskTree.TaskIndex.All
                            .OfType<QuadriTaskDefinition>()
                            .Where(taskDef => taskDef.TaskTypeTag == tmpTaskSerializer.Tag)
                            .ToList();
                        m_FieldCodeSetDefinitionsByModel[qItem.Model] = defs;
                    }

                    var fieldCodeSetDefinitions = m_FieldCodeSetDefinitionsByModel[qItem.Model];

                    if (ExportClassificationData)
                    {
                        var classCodeTasks = m_CodeIndex.GetClassCodeTasks(qItem.Model, m_FieldCodeSetDefinitionsByModel[qItem.Model], qItem);

                        if (classCodeTasks != null &&classCodeTasks.Count > 0)
                        {
                            // remove duplicates - does not make sense creating more than one property values
                            HashSet<QuadriTaskDefinition> uniqueClassCodeTasks = new HashSet<QuadriTaskDefinition>(classCodeTasks);

                            foreach (QuadriTaskDefinition classCodeTask in uniqueClassCodeTasks)
                            {
                                // For each class code task, walks up its parent folders to the
                                // nearest one that is a field code set definition. That folder's
                                // name becomes the property name and the task's name the value. If
                                // no such folder exists, no classification is written for that
                                // task.
                                QuadriTaskDefinition classification = classCodeTask.ParentFolder as QuadriTaskDefinition;
                                while (classification != null)
                                {
                                    string classificationSystem = string.Empty;
                                    if (classification != null && fieldCodeSetDefinitions.Contains(classification))
                                    {
                                        classificationSystem = classification.Name;
                                    }
                                    if (string.IsNullOrEmpty(classificationSystem))
                                    {
                                        classification = classification.ParentFolder as QuadriTaskDefinition;
                                    }
                                    else
                                    {
                                        // Example: task "C12" under folder "Codes", where "Codes"
                                        // is a field code set, adds Codes = "C12" to the
                                        // "Classification" set.
                                        string classificationCode = classCodeTask.Name;
                                        GetPropertySetBuilder(qItem, "Classification")
                                            .AddStringValue(classificationSystem, classificationCode);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Items with no builders, such as non-feature items, have nothing to bind.
            if (!m_PropertySetBuilders.ContainsKey(item)) return;
            foreach (var keyValuePair in m_PropertySetBuilders[item])
            {
                // Every set collected for the item so far is built and bound to this entity alone.
                // That includes any set created for the item before its entity existed.
                PropertySetHandle propSetHandle = keyValuePair.Value.Build();
                m_TrimBIMBuilder.PropertiesBuilder.Bind(propSetHandle, entityHandles);
            }
        }

        /// <summary>
        /// Writes one attribute into the property set named after its attribute type group, or into
        /// "Properties" when no group name is present. Nested sets and lists recurse with a longer
        /// prefix.
        /// </summary>
        private void ProcessAttribute(QuadriFeatureItem qItem, QuadriBaseAttribute attr, string prefix, string forcedName = "")
        {
            string groupStr = attr.AttributeType?.AttributeTypeGroup?.Name;
            groupStr = String.IsNullOrEmpty(groupStr) ? "Properties" : groupStr;
            var builder = GetPropertySetBuilder(qItem, groupStr);
            // A non-blank forcedName replaces the prefixed name entirely. Example: prefix "Pipe."
            // and attribute "Depth" give "Pipe.Depth".
            string name = String.IsNullOrWhiteSpace(forcedName) ? prefix + attr.GetName() : forcedName;

            object value = attr.GetValue();
            // Dispatch uses the exact runtime type, so a subclass of a listed type falls through
            // to the warning branch.
            Type type = value.GetType();
            if (type == typeof(string))
            {
                string stringValue = (string)value;
                builder.AddStringValue(name, stringValue);
            }
            else if (type == typeof(QuadriEnumStringValue))
            {
                QuadriEnumStringValue enumValue = (QuadriEnumStringValue)value;
                builder.AddStringValue(name, enumValue.Value);
            }
            else if (type == typeof(int))
            {
                int intValue = (int)value;
                builder.AddIntValue(name, intValue);
            }
            else if (type == typeof(QuadriEnumIntValue))
            {
                QuadriEnumIntValue enumValue = (QuadriEnumIntValue)value;
                // A usable short value is written as text with the number in brackets. Example:
                // short value "A" and value 3 give "A [3]". Otherwise only the number is written.
                if (enumValue.ShortValueUsable)
                {
                    string shortValue = enumValue.GetShortValue().ToString();

                    builder.AddStringValue(name, string.Format("{0} [{1}]", shortValue, enumValue.Value));
                }
                else
                {
                    builder.AddIntValue(name, enumValue.Value);
                }
            }
            else if (type == typeof(bool))
            {
                bool boolValue = (bool)value;
                builder.AddBooleanValue(name, boolValue);
            }
            else if (type == typeof(byte))
            {
                byte byteValue = (byte)value;
                // Bytes widen to int because the builder has no byte value.
                builder.AddIntValue(name, byteValue);
            }
            else if (type == typeof(double))
            {
                double doubleValue = (double)value;
                builder.AddDoubleValue(name, doubleValue);
            }
            else if (type == typeof(QuadriDateTime))
            {
                QuadriDateTime dateTimeValue = (QuadriDateTime)value;
                builder.AddDateTimeValue(name, dateTimeValue.DateTime);
            }
            else if (type == typeof(QuadriDate))
            {
                QuadriDate quadriDate = (QuadriDate)value;
                builder.AddDateTimeValue(name, quadriDate.DateTime);
            }
            else if (type == typeof(QuadriAttributeSet))
            {
                QuadriAttributeSet attributeSet = (QuadriAttributeSet)value;
                // A two-member set is treated as a name/value pair. The first member's value
                // becomes the name of the second member's property. Example: ("Width", 2.5) gives
                // Width = 2.5 in the second member's group set.
                if (attributeSet.Count == 2)
                {
                    string attrValue = attributeSet.GetAttributeAt(0).GetValue().ToString();
                    ProcessAttribute(qItem, attributeSet.GetAttributeAt(1), "", attrValue);
                }
                else
                {

                    // Any other set writes each member under the set's name plus a dot. Example:
                    // set "Pipe" with member "Depth" gives "Pipe.Depth".
                    for (int attrIndex = 0; attrIndex < attributeSet.Count; attrIndex++)
                    {
                        ProcessAttribute(qItem, attributeSet.GetAttributeAt(attrIndex), name + ".");
                    }
                }
            }
            else if (type == typeof(QuadriAttributeList))
            {
                QuadriAttributeList attributeList = (QuadriAttributeList)value;
                for (int attrIndex = 0; attrIndex < attributeList.Count; attrIndex++)
                {
                    // List items get their zero-based index in the prefix. Example: member "Depth"
                    // of the second item in list "Layers" becomes "Layers[1].Depth".
                    ProcessAttribute(qItem, attributeList.GetAttributeAt(attrIndex), $"{name}[{attrIndex}].");
                }
            }
            else
            {
                // Unsupported types are skipped with a warning, so the other attributes of the
                // item are still written.
                m_Log.WarnFormat("The type of attribute {0} ({1}) is not supported", name, type);
            }
        }

        /// <summary>
        /// Adds an "IfcMaterial" set with a Material value for a QuadriFeatureItem whose texture
        /// maps to a known material. The first texture that maps wins, because later calls stop
        /// once the set exists.
        /// </summary>
        internal void SetIfcMaterialPropertySet(IObjectItem item, string textureFile)
        {
            string ifcMaterial = ToIfcMaterial(textureFile);
            if (string.IsNullOrEmpty(ifcMaterial)) return;
            
            
            QuadriFeatureItem qItem = item as QuadriFeatureItem;
            if (qItem != null)
            {
                // An item counts as having the set as soon as a builder with that name was
                // created, whether or not it has been built.
                if (HasPropertySet(qItem, "IfcMaterial")) 
                {
                    return;
                }

                var propertySetBuilder = GetPropertySetBuilder(qItem, "IfcMaterial");
                propertySetBuilder.AddStringValue("Material", ifcMaterial);

                var entityHandles = new List<EntityHandle>();
                // The builder is registered before GetEntityHandle runs, so if this call creates
                // the entity, ProcessAttributes already sees the new IfcMaterial set.
                entityHandles.Add(GetEntityHandle(item));
               
                PropertySetHandle propSetHandle = propertySetBuilder.Build();
                m_TrimBIMBuilder.PropertiesBuilder.Bind(propSetHandle, entityHandles);

            }
        }

        /// <summary>
        /// Checks only the builder cache, not what has been bound in the model.
        /// </summary>
        private bool HasPropertySet(QuadriFeatureItem qItem, string propSetName)
        {
            return m_PropertySetBuilders.ContainsKey(qItem) && m_PropertySetBuilders[qItem].ContainsKey(propSetName);
        }

        /// <summary>
        /// Feature items keep their own GUID. Other items get a GUID made from RuntimeId: its eight
        /// bytes sit big-endian in the last half of the array and the first half stays zero.
        /// </summary>
        private Guid toGuid(IObjectItem item)
        {
            // Quadri featureItems have a unique GUID, so use it.
            QuadriFeatureItem qItem = item as QuadriFeatureItem;
            if (qItem != null)
            {
                return qItem.Guid;
            }

            byte[] guid = new byte[sizeof(ulong) * 2];
            ulong id = item.RuntimeId;
            // Each pass writes the low byte of id into the array from the end backwards, then
            // shifts id right by 8. Example: RuntimeId 0x0102 gives byte 15 = 0x02, byte 14 = 0x01
            // and all other bytes 0.
            for (int i = 0; i < guid.Length; i++)
            {
                byte b = 0;
                b |= (byte)(id % (1 << 8));
                guid[guid.Length - i - 1] = b;
                id >>= 8;
            }

            return new Guid(guid);
        }

        /// <summary>
        /// Feature items are named "Name (FeatureTypeName)". Example: "Road 1 (Road)". Any other
        /// item uses its ToString text.
        /// </summary>
        private string toClassName(IObjectItem item)
        {
            QuadriFeatureItem qItem = item as QuadriFeatureItem;
            if (qItem == null)
            {
                return item.ToString();
            }
            else
            {
                return string.Format("{0} ({1})", qItem.Name, qItem.FeatureTypeName);
            }
        }
        
        #region Jxl file

        /// <summary>
        /// Performs three blocking HTTP calls in order. It first gets an application token with the
        /// API key, then PUTs the import query to get a coordinate-system id, and finally GETs the
        /// JXL document for that id as XML text.
        /// </summary>
        private static string GetJxlFileByApiQueryString(String apiKey, String query)
        {
            HttpClient httpClient = new HttpClient();
            
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            String apiBaseUrl = "https://cloud.api.brimeto.com/coordinates/1.0";
            // The token request returns its body as a JSON string, so it may arrive wrapped in
            // quotes.
            String appToken = httpClient.GetAsync(apiBaseUrl + "/authorization/tid/applicationtoken?api_key=" + apiKey).Result.Content.ReadAsStringAsync().Result;
            // Surrounding quotes are removed so the raw token can be used in the Bearer header.
            if(appToken.StartsWith("\"") && appToken.EndsWith("\""))
            {
                appToken = appToken.Substring(1,appToken.Length-2);
            }
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", appToken);
            
            // The import request carries no body; everything the service needs is in the query
            // path.
            var id = httpClient.PutAsync(apiBaseUrl + query, null).Result.Content.ReadAsStringAsync();
            JObject idObj;
            try
            {
                // A body that is not valid JSON becomes a JxlFileException carrying the raw
                // response, which ProcessCRS catches and logs.
                idObj = JObject.Parse(id.Result);
            }catch(Exception)
            {
                throw new JxlFileException(id.Result);
            }
            // A JSON answer without a coordinateSystem object is also turned into JxlFileException
            // with the response text.
            if (idObj["coordinateSystem"] == null)
            {
                throw new JxlFileException(id.Result);
            }
            // The id is inserted into the next URL exactly as it appears in the JSON.
            var foundId = idObj["coordinateSystem"]["id"];

            httpClient.DefaultRequestHeaders.Accept.Clear();
            // The Accept header is switched to XML for the final request, and that body is
            // returned as the JXL text.
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/xml"));
            return httpClient.GetAsync(new Uri(apiBaseUrl + "/coordinatesystems/jxl?id=" + foundId)).Result.Content.ReadAsStringAsync().Result;
        }   
        
        private static string GetJxlFileByEpsgCode(String apiKey, int code)
        {
            return GetJxlFileByApiQueryString(apiKey, "/coordinatesystems/imports/epsg/" + code);
        }

        private static string GetJxlFileByCsibBase64(String apiKey, String csib64)
        {
            // The base64 text is URL-escaped because base64 can contain '+', '/' and '=', which
            // have meaning in a query string.
            return GetJxlFileByApiQueryString(apiKey, "/coordinatesystems/imports/csib/base64?csib_64=" + Uri.EscapeDataString(csib64));
        }

        /// <summary>
        /// Raised when the import response cannot be read as a coordinate system. Its message is
        /// the service's response body.
        /// </summary>
        public class JxlFileException : Exception
        {
            public JxlFileException(String message) : base(message)
            {

            }
        }
        #endregion
        
        /// <summary>
        /// Maps GDI+ dash styles to TrimBim line styles. Custom and any other unlisted style become
        /// SOLID.
        /// </summary>
        public static LineStyle ToLineStyle(DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case DashStyle.Solid:
                    return LineStyle.SOLID;
                case DashStyle.Dot:
                    return LineStyle.DOT;
                case DashStyle.Dash:
                    return LineStyle.DASH;
                case DashStyle.DashDot:
                    return LineStyle.DASHDOT;
                case DashStyle.DashDotDot:
                    return LineStyle.DASHDOTDOT;
                default:
                    return LineStyle.SOLID;
            }
        }
        /// <summary>
        /// Maps a texture file to an IFC material name
        /// </summary>
        /// <param name="textureFile"></param>
        /// <returns></returns>
        private string ToIfcMaterial(string textureFile)
        {
            if (string.IsNullOrEmpty(textureFile)) return null;

            // The lookup table is rebuilt on every call. Keys are relative paths compared with
            // exact, case-sensitive string matching.
            Dictionary<string, string> textureMapping = new Dictionary<string, string>();
            textureMapping[@"Configuration\Textures\grass.jpg"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass01.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass02.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass03.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass04.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass05.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass06.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass07.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass08.png"] = "GRASS";
            textureMapping[@"Configuration\Textures\Gras\T_Grass09.png"] = "GRASS";

            textureMapping[@"Configuration\Textures\Concrete.jpg"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete01.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete02.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete03.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete04.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete05.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete06.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete07.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete08.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete09.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete10.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete11.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete12.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete13.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete14.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete15.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete16.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete17.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete18.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete19.png"] = "CONCRETE";
            textureMapping[@"Configuration\Textures\Concrete\T_Concrete20.png"] = "CONCRETE";

            textureMapping[@"Configuration\Textures\Wood\T_Wood01.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood02.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood03.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood04.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood05.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood06.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood07.png"] = "TIMBER";
            textureMapping[@"Configuration\Textures\Wood\T_Wood08.png"] = "TIMBER";

            textureMapping[@"Configuration\Textures\Glas\T_Glass01.png"] = "GLASS";

            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone01.png"] = "DARKGRAVEL";
            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone02.png"] = "DARKGRAVEL";
            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone03.png"] = "DARKGRAVEL";
            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone04.png"] = "DARKGRAVEL";
            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone05.png"] = "DARKGRAVEL";
            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone12.png"] = "DARKGRAVEL";
            textureMapping[@"Configuration\Textures\Natural Stone\T_NStone13.png"] = "DARKGRAVEL";

            textureMapping[@"Configuration\Textures\Crushed Stone\T_Stone01.png"] = "DARKGRAVEL";

            textureMapping[@"Configuration\Textures\Gravel\T_Gravel01.png"] = "LIGHTGRAVEL";
            textureMapping[@"Configuration\Textures\Gravel\T_Gravel02.png"] = "LIGHTGRAVEL";
            textureMapping[@"Configuration\Textures\Gravel\T_Gravel03.png"] = "LIGHTGRAVEL";
            textureMapping[@"Configuration\Textures\Gravel\T_Gravel04.png"] = "LIGHTGRAVEL";
            textureMapping[@"Configuration\Textures\Gravel\T_Gravel05.png"] = "LIGHTGRAVEL";
            textureMapping[@"Configuration\Textures\Gravel\T_Gravel06.png"] = "LIGHTGRAVEL";

            textureMapping[@"Configuration\Textures\Asphalt01.jpg"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt01.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt02.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt03.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt04.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt05.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt06.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt07.png"] = "ASPHALT";
            textureMapping[@"Configuration\Textures\Asphalt\T_Asphalt08.png"] = "ASPHALT";

            textureMapping[@"Configuration\Textures\Steel\T_Steel01.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel02.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel03.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel04.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel05.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel06.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel07.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel08.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel09.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel10.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel11.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel12.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel13.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel14.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel15.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel16.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel17.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel18.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel19.png"] = "STEEL";
            textureMapping[@"Configuration\Textures\Steel\T_Steel20.png"] = "STEEL";
            // The Steel textures are listed a second time with a leading backslash, so both
            // spellings map to STEEL. No other material has this second form.
            textureMapping[@"\Configuration\Textures\Steel\T_Steel01.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel02.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel03.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel04.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel05.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel06.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel07.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel08.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel09.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel10.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel11.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel12.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel13.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel14.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel15.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel16.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel17.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel18.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel19.png"] = "STEEL";
            textureMapping[@"\Configuration\Textures\Steel\T_Steel20.png"] = "STEEL";

            textureMapping[@"Configuration\Textures\Soil\T_Soil01.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil02.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil03.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil04.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil05.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil06.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil07.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil08.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil09.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil10.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil11.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil12.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil13.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil14.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil15.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil16.png"] = "GROUND";
            textureMapping[@"Configuration\Textures\Soil\T_Soil17.png"] = "GROUND";

            // An unmatched path, such as an absolute path to one of these files, logs a warning
            // and returns null, so SetIfcMaterialPropertySet adds nothing.
            if (!textureMapping.ContainsKey(textureFile))
            {
                m_Log.WarnFormat("{0} has no mapping to ConnectVisualizer texture", textureFile);
                return null;
            }
            return textureMapping[textureFile];
        }
    }
}
