/*
 * Three converters flatten a render handler's drawing attributes into name/value string pairs, one
 * class each for the surface, line and symbol render classes that RenderClassId reports. Each
 * reads every public property of the attributes' runtime type by reflection and skips null values.
 * One texture-path property per class is resolved to a full path, and every other value is
 * formatted by the manager's ToString. A property whose read or conversion throws is still
 * recorded, with the value "UnknowValue". Pairs are appended to the caller's list in the order
 * GetProperties returns them, and the list is never cleared, so any earlier entries stay.
 */
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.ObjectRenderSystem;

using Novapoint.Service.Plugin.RenderTool;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// The class identifier "Surface" ties this converter to surface renders; its only
    /// path-resolved property is "Texture".
    /// </summary>
    public class DefaultOsgSurfaceToNameValueConverter : IRenderToNameValueListConverter
    {
        public virtual string RenderClassId
        {
            get
            {
                return "Surface";
            }
        }

        /// <summary>
        /// render, its DrawingAttributes, renderAttrs and mgr must be non-null, because the steps
        /// before the loop and the Add calls sit outside the try block.
        /// </summary>
        public virtual void Convert(IRenderHandler render, List<KeyValuePair<string, string>> renderAttrs, IRenderToNameValueListManager mgr)
        {

            string tmpResult;
            object obj;
            string sName;
            PropertyInfo pinfo;
            PropertyInfo[] propertyInfos;
            DrawingAttributes attrs;
            KeyValuePair<string, string> tmpKeyValuePair;
            KeyValuePair<string, string> keyValuePair;
            // AppPath is read once before the loop and is used only to anchor texture paths that
            // are not found as given.
            string AppPath = EnvironmentBase.AppPath;
            attrs = render.DrawingAttributes;
            // The runtime type is reflected, so properties that a derived attributes class adds
            // are listed as well.
            propertyInfos = attrs.GetType().GetProperties();
            for (int i = 0; i < propertyInfos.Length; i++)
            {
                pinfo = propertyInfos[i];
                sName = pinfo.Name;
                if (null != pinfo.Name)
                {
                    try
                    {
                        // Passing no index arguments makes an indexed property throw here, and
                        // that property is reported as "UnknowValue" rather than stopping the
                        // loop.
                        obj = pinfo.GetValue(attrs, null);
                        // A null value adds no pair at all, which differs from a failed read,
                        // which adds the placeholder pair.
                        if (null != obj)
                        {
                            tmpResult = null;
                            {
                                if ("Texture" == sName)
                                {
                                    // If this property holds something other than a string, the
                                    // cast throws and the catch records the placeholder.
                                    tmpResult = ((string)obj);
                                    // A relative path such as "tex\a.png" that is not found from
                                    // the current directory becomes AppPath\tex\a.png, whether or
                                    // not that file exists; a rooted path is returned unchanged by
                                    // Combine.
                                    if (!System.IO.File.Exists(tmpResult))
                                    {
                                        tmpResult = System.IO.Path.Combine(AppPath, tmpResult);
                                    }
                                    else
                                    {
                                        // A file found as given, for example relative to the
                                        // working directory, is expanded to its absolute path.
                                        tmpResult = new System.IO.FileInfo(tmpResult).FullName;
                                    }
                                }
                                else
                                {
                                    // Every non-texture value is formatted through the manager's
                                    // ToString.
                                    tmpResult = mgr.ToString(obj);
                                }
                            }
                            keyValuePair = new KeyValuePair<string, string>(sName, tmpResult);
                            renderAttrs.Add(keyValuePair);
                        }
                    }
                    catch (Exception)
                    {
                        // The failure is recorded under the property name, and the loop moves on
                        // to the next property.
                        tmpKeyValuePair = new KeyValuePair<string, string>(sName, "UnknowValue");
                        renderAttrs.Add(tmpKeyValuePair);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same algorithm as the surface converter, for the "Line" class; only the property named
    /// "LabelsTexture" gets path resolution.
    /// </summary>
    public class DefaultOsgLineToNameValueConverter : IRenderToNameValueListConverter
    {
        public virtual string RenderClassId
        {
            get
            {
                return "Line";
            }
        }

        public virtual void Convert(IRenderHandler render, List<KeyValuePair<string, string>> renderAttrs, IRenderToNameValueListManager mgr)
        {

            string tmpResult;
            object obj;
            string sName;
            PropertyInfo pinfo;
            PropertyInfo[] propertyInfos;
            DrawingAttributes attrs;
            KeyValuePair<string, string> tmpKeyValuePair;
            KeyValuePair<string, string> keyValuePair;
            string AppPath = EnvironmentBase.AppPath;
            // A null DrawingAttributes here throws out of Convert, because this step runs outside
            // the try.
            attrs = render.DrawingAttributes;
            propertyInfos = attrs.GetType().GetProperties();
            for (int i = 0; i < propertyInfos.Length; i++)
            {
                pinfo = propertyInfos[i];
                sName = pinfo.Name;
                if (null != pinfo.Name)
                {
                    try
                    {
                        obj = pinfo.GetValue(attrs, null);
                        if (null != obj)
                        {

                            tmpResult = null;
                            {
                                // Only this property name gets path resolution; a property named
                                // "Texture" on a line render is formatted by the manager instead.
                                if ("LabelsTexture" == sName)
                                {
                                    tmpResult = ((string)obj);
                                    if (!System.IO.File.Exists(tmpResult))
                                    {
                                        // A missing relative path is anchored to AppPath, whether
                                        // or not the combined file exists.
                                        tmpResult = System.IO.Path.Combine(AppPath, tmpResult);
                                    }
                                    else
                                    {
                                        tmpResult = new System.IO.FileInfo(tmpResult).FullName;
                                    }
                                }
                                else
                                {
                                    tmpResult = mgr.ToString(obj);
                                }
                            }
                            keyValuePair = new KeyValuePair<string, string>(sName, tmpResult);
                            renderAttrs.Add(keyValuePair);
                        }
                    }
                    catch (Exception)
                    {
                        // The placeholder keeps one entry per failing property, so the output
                        // still lists it.
                        tmpKeyValuePair = new KeyValuePair<string, string>(sName, "UnknowValue");
                        renderAttrs.Add(tmpKeyValuePair);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same algorithm again, for the "Symbol" class; here the path property is named "TextureFile".
    /// </summary>
    public class DefaultOSGSymbolToNameValueConverter : IRenderToNameValueListConverter
    {
        public virtual string RenderClassId
        {
            get
            {
                return "Symbol";
            }
        }

        public virtual void Convert(IRenderHandler render, List<KeyValuePair<string, string>> renderAttrs, IRenderToNameValueListManager mgr)
        {

            string tmpResult;
            object obj;
            string sName;
            PropertyInfo pinfo;
            PropertyInfo[] propertyInfos;
            DrawingAttributes attrs;
            KeyValuePair<string, string> keyValuePair;
            KeyValuePair<string, string> tmpKeyValuePair;
            string AppPath = EnvironmentBase.AppPath;
            attrs = render.DrawingAttributes;
            propertyInfos = attrs.GetType().GetProperties();
            for (int i = 0; i < propertyInfos.Length; i++)
            {
                pinfo = propertyInfos[i];
                sName = pinfo.Name;
                if (null != pinfo.Name)
                {
                    try
                    {
                        // Read and conversion failures for a single property are contained by the
                        // surrounding try.
                        obj = pinfo.GetValue(attrs, null);
                        if (null != obj)
                        {

                            tmpResult = null;
                            {
                                // The exact-match comparison is case-sensitive, so a property
                                // named "textureFile" would go to the manager instead.
                                if ("TextureFile" == sName)
                                {
                                    tmpResult = ((string)obj);
                                    if (!System.IO.File.Exists(tmpResult))
                                    {
                                        tmpResult = System.IO.Path.Combine(AppPath, tmpResult);
                                    }
                                    else
                                    {
                                        // An existing file is expanded to an absolute path, so the
                                        // stored value does not depend on the later working
                                        // directory.
                                        tmpResult = new System.IO.FileInfo(tmpResult).FullName;
                                    }
                                }
                                else
                                {
                                    tmpResult = mgr.ToString(obj);
                                }
                            }
                            keyValuePair = new KeyValuePair<string, string>(sName, tmpResult);
                            renderAttrs.Add(keyValuePair);
                        }
                    }
                    catch (Exception)
                    {
                        // The catch also covers an exception thrown by mgr.ToString, so a value
                        // the manager cannot format still yields a pair.
                        tmpKeyValuePair = new KeyValuePair<string, string>(sName, "UnknowValue");
                        renderAttrs.Add(tmpKeyValuePair);
                    }
                }
            }
        }
    }
}
