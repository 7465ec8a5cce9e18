/*
 * Derives a task's reservation status from its flags, for task folders and task definitions alike,
 * and also holds small marshalling and command-strategy types. Both GetReservationStatus overloads
 * apply the same checks in the same order, so the first rule that matches decides. The interop
 * classes hold unmanaged strings or buffers and free them on Dispose, and marshal_context disposes
 * whatever disposables sit in its clean-up list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyvovo.Core;
using Cyvovo.Beldalio.Core;
namespace Cyvovo.Beldalio.Service.Quadri
{
  partial class HelperMethods
  {

    /// <summary>
    /// The new and updated flags take precedence over locking. A read-only task counts as reserved
    /// by someone else when LockedByUser is set, and by nobody when it is empty. A writable task
    /// counts as reserved here for a positive TaskTypeID and as new for a negative one; a writable
    /// task with TaskTypeID 0 matches no rule and gets NOT_RESERVED.
    /// </summary>
    public static TaskType.ReservationStatus GetReservationStatus(ITaskFolder quadriTaskType)
    {
      if (quadriTaskType.IsNew)
        return TaskType.ReservationStatus.NEW;

      if (quadriTaskType.IsUpdated)
        return TaskType.ReservationStatus.UPDATED;

      if (quadriTaskType.ReadOnly && string.IsNullOrEmpty(quadriTaskType.LockedByUser))
        return TaskType.ReservationStatus.NOT_RESERVED;

      if (quadriTaskType.ReadOnly && !string.IsNullOrEmpty(quadriTaskType.LockedByUser))
        return TaskType.ReservationStatus.OTHER_RESERVED;

      if (!quadriTaskType.ReadOnly && quadriTaskType.TaskTypeID > 0)
        return TaskType.ReservationStatus.THIS_RESERVED;

      if (!quadriTaskType.ReadOnly && quadriTaskType.TaskTypeID < 0)
        return TaskType.ReservationStatus.NEW;

      return TaskType.ReservationStatus.NOT_RESERVED;//default value
    }

    /// <summary>
    /// Same rules as the ITaskFolder overload, applied to a task definition; a change to one
    /// overload needs the same change in the other.
    /// </summary>
    public static TaskType.ReservationStatus GetReservationStatus(QuadriTaskDefinition quadriTaskType)
    {
      if (quadriTaskType.IsNew)
        return TaskType.ReservationStatus.NEW;

      if (quadriTaskType.IsUpdated)
        return TaskType.ReservationStatus.UPDATED;

      if (quadriTaskType.ReadOnly && string.IsNullOrEmpty(quadriTaskType.LockedByUser))
        return TaskType.ReservationStatus.NOT_RESERVED;

      if (quadriTaskType.ReadOnly && !string.IsNullOrEmpty(quadriTaskType.LockedByUser))
        return TaskType.ReservationStatus.OTHER_RESERVED;

      if (!quadriTaskType.ReadOnly && quadriTaskType.TaskTypeID > 0)
        return TaskType.ReservationStatus.THIS_RESERVED;

      if (!quadriTaskType.ReadOnly && quadriTaskType.TaskTypeID < 0)
        return TaskType.ReservationStatus.NEW;

      return TaskType.ReservationStatus.NOT_RESERVED;//default value
    }
  }
}

namespace msclr.interop
{
internal class context_node_base{
public context_node_base() { }
public static bool _Needs_Context = true;
}

internal class marshal_context : IDisposable {
internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();
public marshal_context() { }
/// <summary>
/// Disposes every IDisposable in the list in order and skips other objects; the list itself is not
/// cleared.
/// </summary>
private void CleanUp()
{
  foreach (object item in _clean_up_list)
  {
    IDisposable disposable = item as IDisposable;
    if (disposable != null)
      disposable.Dispose();
  }
}
protected virtual void Dispose(bool disposing)
{
  if (disposing)
    CleanUp();
}
public void Dispose()
{
  Dispose(true);
  GC.SuppressFinalize(this);
}
}

internal class NativeBufferHandle : context_node_base, IDisposable
  {
  unsafe sbyte* _ptr;
private unsafe void FreeBuffer()
{
  Module1.FreeMemory((void*)_ptr);
}
protected virtual unsafe void Dispose(bool disposing)
{
  if (disposing)
    Module1.FreeMemory((void*)_ptr);
  else
    FreeBuffer();
}
public void Dispose()
{
  Dispose(true);
  GC.SuppressFinalize(this);
}
}

internal class UnicodeStringHandle : context_node_base, IDisposable
  {
  IntPtr _ip;
/// <summary>
/// Copies the string into unmanaged UTF-16 memory and writes its address into the caller's slot;
/// that pointer stays valid only until this handle is disposed.
/// </summary>
public unsafe UnicodeStringHandle(char** _to_object , string _from_object)
{
  _ip = Marshal.StringToHGlobalUni(_from_object);
  *_to_object = (char*)_ip.ToPointer();
}
private void FreeString()
{
  if (_ip != IntPtr.Zero)
    Marshal.FreeHGlobal(_ip);
}
/// <summary>
/// The string is freed whether or not disposal came from Dispose.
/// </summary>
protected virtual void Dispose(bool disposing)
{
  FreeString();
}
public void Dispose()
{
  Dispose(true);
  GC.SuppressFinalize(this);
}
}
}

namespace Cyvovo.Beldalio.Service.Quadri
{
public partial class AlignmentHelper {
public AlignmentHelper() { }
}
}

namespace Cyvovo.Beldalio.Service.Quadri {
public partial class ComputeCrossSectionsCommandStrategy : Cyvovo.Novapoint.Service.Server.CommandStrategies.ServerCommandInvokerStrategy {
protected log4net.ILog m_log;
public ComputeCrossSectionsCommandStrategy()
{
  m_log = log4net.LogManager.GetLogger(typeof(ComputeCrossSectionsCommandStrategy));
}
}

internal partial class SectionResultToSectionData {
public SectionResultToSectionData() { }
}

public partial class ConnectFeatureToReflinkAsPointExtentCommandStrategy : Cyvovo.Novapoint.Service.Server.CommandStrategies.ServerCommandInvokerStrategy {
protected log4net.ILog m_log;
public ConnectFeatureToReflinkAsPointExtentCommandStrategy()
{
  m_log = log4net.LogManager.GetLogger(typeof(ConnectFeatureToReflinkAsPointExtentCommandStrategy));
}
}
}
