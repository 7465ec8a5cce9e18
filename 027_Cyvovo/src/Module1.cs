/*
 * Static helpers for a model file and its native side. They open or create the task tree stored
 * next to a model, name its transaction control file, take a file's CRC32 and read child nodes of
 * XML elements as required or optional. They also fill three pairs of cached fields with the
 * square root of two and its inverse. Each inverse init divides by its pair's root field, so the
 * matching root init must run first. The handle helpers keep managed objects alive with a GCHandle
 * and store its pointer value in the first eight bytes of native handle memory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using Ionic.Crc;
using Cyvovo.Novapoint.Core;

internal partial class Module1
{
    internal static void InitSqrtTwoCache()
    {
        eie = Math.Sqrt(2.0);
    }

    internal static void InitInverseSqrtTwoCache()
    {
        eic = 1.0 / eie;
    }

    internal static QuadriTaskTree OpenQuadriTaskTree(string modelFileName, FileAccess access, bool validateAttachments)
    {
        // The ".GDTasks.xml" name is tried before ".GDTasks"; for "road.qm" that is
        // "road.GDTasks.xml", then "road.GDTasks". If neither exists, the new tree gets the
        // ".GDTasks" path, since tasksFileName holds it by then.
        string tasksFileName = Path.ChangeExtension(modelFileName, ".GDTasks.xml");
        if (!File.Exists(tasksFileName))
            tasksFileName = Path.ChangeExtension(modelFileName, ".GDTasks");

        if (!File.Exists(tasksFileName))
            return QuadriTaskTree.CreateNew(tasksFileName);

        QuadriTaskTree taskTree = QuadriTaskTree.CreateFromFile(tasksFileName, access);
        // Attachments are resolved against the model's directory, and whether write access was
        // requested is passed along; a failed check raises code 12028.
        if (validateAttachments && !taskTree.ValidateAllAttachments(Path.GetDirectoryName(modelFileName), access.HasFlag(FileAccess.Write)))
            throw new QuadriModelException(12028u, "One or more task attachments are missing on disk");
        return taskTree;
    }

    internal static Cyvovo.Core.IO.TransactionControlFile CreateTransactionControl(string qmFileName)
    {
        return new Cyvovo.Core.IO.TransactionControlFile(Path.ChangeExtension(qmFileName, ".SaveTransactionCtrl"));
    }

    internal static int ComputeFileCrc32(FileInfo fileInfo)
    {
        using (FileStream stream = fileInfo.OpenRead())
        {
            // The stream is disposed once the checksum is read, even if GetCrc32 throws.
            return new CRC32().GetCrc32(stream);
        }
    }

    internal static bool ListContainsId(int id, List<int> taskIds)
    {
        return taskIds.Contains(id);
    }

    internal static string GetRequiredChildText(XmlElement parentElement, string childName)
    {
        // The "child::" axis matches direct children only, and only the first match is used.
        XmlNode node = parentElement.SelectSingleNode("child::" + childName);
        if (node != null)
            return node.InnerText;
        throw new XmlException(string.Format("Required element '{0}' is missing", childName));
    }

    internal static string GetOptionalChildText(XmlElement parentElement, string childName)
    {
        XmlNode node = parentElement.SelectSingleNode("child::" + childName);
        if (node != null)
            return node.InnerText;
        return null;
    }

    internal static XmlElement GetChildElement(XmlElement parentElement, string childName, bool allowNull)
    {
        // A missing node returns null when allowNull is set, and a node that is not an XmlElement
        // does too; otherwise both cases throw with the parent/child path in the message.
        XmlNode node = parentElement.SelectSingleNode("child::" + childName);
        if (node == null)
        {
            if (allowNull)
                return null;
            throw new XmlException(string.Format("Required element '{0}/{1}' is missing", parentElement.Name, childName));
        }

        XmlElement element = node as XmlElement;
        if (element == null && !allowNull)
            throw new XmlException(string.Format("Required element '{0}/{1}' is not an element", parentElement.Name, childName));
        return element;
    }

    internal static Version ParseVersion(string versionStr)
    {
        return Version.Parse(versionStr);
    }

    internal static void InitSqrtTwoSecondCache()
    {
        euy = Math.Sqrt(2.0);
    }

    internal static void InitInverseSqrtTwoSecondCache()
    {
        euw = 1.0 / euy;
    }

    internal static void InitSqrtTwoThirdCache()
    {
        eyh = Math.Sqrt(2.0);
    }

    internal static void InitInverseSqrtTwoThirdCache()
    {
        eyf = 1.0 / eyh;
    }

    internal static unsafe bool AcceptChangeSet(QuadriProjectObserver* observer, nvdb.ChangeSet* changeSet)
    {
        // Returns true whatever the observer and change set are.
        return true;
    }

    internal static unsafe bool IsObserverActive(QuadriProjectObserver* observer)
    {
        // Returns true for any observer.
        return true;
    }

    [SecuritySafeCritical]
    internal static unsafe QuadriProjectBase GetProjectFromHandle(ProjectHandle* handle)
    {
        // The slot's first eight bytes hold the pointer written by AllocateProjectHandle; the cast
        // throws if the target is not a QuadriProjectBase.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        return (QuadriProjectBase)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeProjectHandle(ProjectHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        // Zeroing afterwards leaves an empty slot; passing a zero pointer back to
        // GCHandle.FromIntPtr throws.
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    internal static unsafe ProjectHandle* AllocateProjectHandle(ProjectHandle* handle, QuadriProjectBase project)
    {
        // A normal GCHandle keeps the project from being collected until FreeProjectHandle frees
        // it; the same pointer is returned for chaining.
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(project));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe byte[] GetByteArrayFromHandle(NativeHandle* handle)
    {
        // Reads the same eight-byte layout; the target must be a byte array.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        return (byte[])gcHandle.Target;
    }

    internal static unsafe NativeHandle2* AllocateStringHandle(NativeHandle2* handle, string text)
    {
        // Same layout as AllocateProjectHandle; the string stays alive while the GCHandle is
        // allocated.
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(text));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }
}
