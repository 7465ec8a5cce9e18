namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using Cyvovo.Core;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Templates;
    using Cyvovo.Novapoint.Core;
    using System.IO;

    /// <summary>
    /// Class to apply <see cref="NcpFileSectionHandler"/> data
    /// </summary>
    public class NcpFileApplier :
        DataApplier
    {
        /// <summary>
        /// Apply data to the receiver object
        /// </summary>
        /// <param name="data">Data to apply, i.e. the newly loaded configuration</param>
        /// <param name="receiver">Receiver of the data, normally some external component holding unit wizard configuration</param>
        public override void Apply(object data, object receiver)
        {
            NcpTemplateFileInfo fileInfo = data as NcpTemplateFileInfo;
            QuadriModel args = receiver as QuadriModel;
            // Acts only for a QuadriModel receiver; for that receiver, the wrong data type throws.
            if (args != null)
            {
                if (fileInfo == null) throw new ArgumentException("Not a valid NcpTemplateFileInfo object", "data");
                string templateFile = GetNCPTemplateFileToCopy(fileInfo);
                // A missing template file, including the default one, is skipped without error.
                if (!File.Exists(templateFile))
                    return;

                string ncpFile = BuildNCPFileName(args);
                // File.Copy without overwrite throws if the .ncp file already exists.
                File.Copy(templateFile, ncpFile);
            }
        }

        /// <summary>
        /// Return the full path to the NCP template file
        /// If the template file is not set, use default template file
        /// </summary>
        /// <param name="ncpTemplate"></param>
        /// <returns></returns>
        private static String GetNCPTemplateFileToCopy(NcpTemplateFileInfo ncpTemplate)
        {
            string templateFile = ncpTemplate.FileName;
            // An empty FileName selects the default template under the application path.
            if (templateFile.Length == 0)
            {
                // Not set in template file, use default
                templateFile = EnvironmentBase.AppPath + @"\Templates\ProjectTemplates\ProjectID.Template.International.NPT";
            }
            return templateFile;
        }

        /// <summary>
        /// Build ncp file based on given model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static String BuildNCPFileName(QuadriModel model)
        {
            FileInfo fileinfo = new FileInfo(model.FileName);
            // LastIndexOf finds the extension text. For example, C:\p\m.qd becomes C:\p\m.ncp. A
            // file with no extension makes the empty string match at the end, so ".ncp" is simply
            // appended.
            int index = fileinfo.FullName.LastIndexOf(fileinfo.Extension);
            string file = fileinfo.FullName.Substring(0, index);
            file += ".ncp";
            return file;
        }
    }
}
