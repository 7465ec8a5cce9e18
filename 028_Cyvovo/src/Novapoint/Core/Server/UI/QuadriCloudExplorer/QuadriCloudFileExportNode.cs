/*
 * Tree node for a ServerProjectFileExport, labelled with its task type name. Renaming the node
 * writes the new name back to that task type. The tooltip is fixed, the icon comes from the cloud
 * export resource, and children are sorted alphabetically.
 */
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudFileExportNode : NodeBase
    {
        public QuadriCloudFileExportNode(object tag)
            : base(tag)
        {
            FileExport = tag as ServerProjectFileExport;
        }

        protected ServerProjectFileExport FileExport { get; set; }
        
        public override string Text
        {
            get { return FileExport.TaskType.Name; }
            // The setter skips a null TaskType, but the getter does not check for it.
            set
            {
                if (FileExport.TaskType != null)
                    FileExport.TaskType.Name = value;
            }
        }

        public override string ToolTip
        {
            get { return Resource1.ToolTip_Quadri_DCM_File_Export_Project; }
        }

        public override RenderHint RenderHint
        {
            get { return RenderHint.None; }
        }

        public override void RegisterImages()
        {
            RegisterImageKey("quadricloudfileexportnode_16", ConfigurationResources.cloud_export_16);
        }

        public override string ImageKey
        {
            get { return "quadricloudfileexportnode_16"; }
        }

        public override ChildSortType ChildrenSortType
        {
            get
            {
                return ChildSortType.Alphabetical;
            }
        }
    }
}
