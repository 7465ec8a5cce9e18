/*
 * Managed wrapper around a native CStructure pointer: most instance methods pass m_native,
 * sometimes cast to CBaseStructure*, to a Module1 function and return its result, while static
 * members forward library-wide calls such as startup, shutdown, version queries and memory-debug
 * control. Disposal runs through OnDispose to WDispose(false), and GetReadableXMLFile is a
 * standalone helper that re-encodes XML files DataSet cannot read directly.
 */
namespace structure {
  using System;
  using CyvoVo.Novapoint.DomainSupport.Structure;
  public partial class Structure : IDisposable {
    private bool m_disposed = false;
    private bool m_bdeleteUnmanaged = true;
    private unsafe CStructure* m_native;
    private DataManager m_DataManager;
    public static int GetMajorVersion() => Module1.lvs();
    public static int GetMinorVersion() => Module1.lvr();
    private void OnDispose() => this.WDispose(false);
    /// <summary>
    /// The int is cast straight to DCM_TaskCategories with no range check, and this instance's
    /// native pointer is not used.
    /// </summary>
    public void SetApplicationMode(int iAppMode) => Module1.lvm((DCM_TaskCategories)(iAppMode));
    /// <summary>
    /// Passes both native pointers, this one first; a null pStruct throws NullReferenceException
    /// before any native call.
    /// </summary>
    public unsafe void CopyNonRefLineData(Structure pStruct) => Module1.lvl(this.m_native, pStruct.m_native);
    public void WDispose() {
      this.WDispose(true);
      GC.SuppressFinalize(this);
    }
    public unsafe void SetDCMFlags(int iFlags) => Module1.lvk((CBaseStructure*)(this.m_native), iFlags);
    public unsafe int GetDCMFlags() => Module1.lvj((CBaseStructure*)(this.m_native));
    /// <summary>
    /// Returns 0 without any native call when pDiary is null; otherwise returns whatever
    /// Module1.lve reports.
    /// </summary>
    public unsafe int TransferRoundsFromDiary(Diary pDiary) {
      if ((pDiary == null)) { return 0; }
  
      // Fetches the reference line with argument 1, the same lookup used by every Diary transfer
      // method and RemoveOutOfRangeRounds.
      var i = (CBaseRefLine*)(Module1.lvf(this.m_native, 1));
      return Module1.lve(i, pDiary.GetNative());
    }
    public unsafe int TransferRoundsToDiary(Diary pDiary, int iFlags) {
      if ((pDiary == null)) { return 0; }
  
      var i = (CBaseRefLine*)(Module1.lvf(this.m_native, 1));
      return Module1.lvd(i, pDiary.GetNative(), iFlags);
    }
    public unsafe int TransferFacesFromDiary(Diary pDiary) {
      if ((pDiary == null)) { return 0; }
  
      var i = (CBaseRefLine*)(Module1.lvf(this.m_native, 1));
      return Module1.lvc(i, pDiary.GetNative());
    }
    public unsafe int TransferFacesToDiary(Diary pDiary, int iFlags) {
      if ((pDiary == null)) { return 0; }
  
      var i = (CBaseRefLine*)(Module1.lvf(this.m_native, 1));
      return Module1.lvb(i, pDiary.GetNative(), iFlags);
    }
    /// <summary>
    /// Takes no Diary, so it has no null guard and works directly on the looked-up reference line.
    /// </summary>
    public unsafe int RemoveOutOfRangeRounds() {
      var i = (CBaseRefLine*)(Module1.lvf(this.m_native, 1));
      return Module1.lva(i);
    }
    public unsafe void AddRefLine(RefLine refLine, int addChange) {
      // Normalises addChange to a bool: any nonzero value, such as 5 or -1, becomes true, and only
      // 0 becomes false.
      var l = (byte)((addChange != 0) ? 1 : 0);
      Module1.luh((CBaseStructure*)(this.m_native), (CBaseRefLine*)refLine.Native, l != 0);
      // After its native line is handed to the structure, the RefLine wrapper is marked not to
      // free its unmanaged resources.
      refLine.DoNotFreeUnmanagedResources();
    }
    public unsafe void ClearTransientTemplates() => Module1.ltw((CBaseStructure*)(this.m_native));
    public void TempReadUserDefinedTunnelProfiles() { }
    public unsafe void TempWriteUserDefinedTunnelProfiles() => Module1.ltt((CBaseStructure*)(this.m_native));
    public unsafe int RemoveDrawingLegendAt(int iIndex) => Module1.lte(this.m_native, iIndex);
    public unsafe NicheTypeCollection GetNicheTypeCollection() {
      NicheTypeCollection pCollection = null;
  
      // Each call builds a new wrapper around the pointer from Module1.ltd, so repeated calls
      // return distinct managed objects.
      pCollection = new NicheTypeCollection(Module1.ltd(this.m_native), false);
      return pCollection;
    }
    public unsafe CrossConnProfileCollection GetCrossConnProfileCollection() {
      CrossConnProfileCollection pCollection = null;
  
      pCollection = new CrossConnProfileCollection(Module1.ltc(this.m_native), false);
      return pCollection;
    }
    public unsafe CStructure* Native { get => this.m_native; }
    public void DoNotFreeUnmanagedResources() => this.m_bdeleteUnmanaged = false;
    public void FreeUnmanagedResources() => this.m_bdeleteUnmanaged = true;
    public static void StructureBaseStartup() => Module1.lsv();
    public static void StructureBaseShutdown() => Module1.lsu();
    public IDataManager DataManager { get => this.m_DataManager; }
    public static void MemDebSetActive(bool bStatus) => Module1.lst(bStatus);
    public static bool MemDebIsActive() => Module1.lss();
    public static void MemDebReport() => Module1.lsr();
    public static void MemDebReset() => Module1.lsq();
    public static void MemDebSetStage(int Stage) => Module1.lsp(Stage);
    public static bool DoWriteDebugInfo() => Module1.lrz();
    public static void ClearLog() => Module1.lrv();
    public delegate int DCMLoadProgressCallbackDelegate(int A_0, int A_1);
    /// <summary>
    /// Returns a path: the original file if DataSet already parses it, otherwise a temp copy
    /// decoded as windows-1252 and written as UTF-16, or an empty string if DataSet.ReadXml fails
    /// on the decoded text.
    /// </summary>
    private static String GetReadableXMLFile(String file) {
      System.IO.FileStream oFile = null;
      System.IO.StreamWriter outFile = null;
      System.Data.DataSet dstestUTF16 = null, dsCurrent = null;
  
      System.Text.Encoding e;
      e = null;
      System.String currentString, sTmpFile;
      currentString = null;
      sTmpFile = null;
      try {
        dstestUTF16 = new System.Data.DataSet();
        dstestUTF16.ReadXml(file);
        return file;
      } catch (System.Exception) { }
      oFile = System.IO.File.OpenRead(file);
      byte[] byteData = new byte[ (int)oFile.Length ];
      oFile.Read(byteData, 0, (int)oFile.Length);
      oFile.Close();
  
      // Decodes the raw bytes as windows-1252 regardless of any encoding the file declares.
      e = System.Text.Encoding.GetEncoding("windows-1252");
      currentString = e.GetString(byteData);
      try {
        dsCurrent = new System.Data.DataSet();
        dsCurrent.ReadXml(currentString);
      } catch (System.Exception) {
        sTmpFile = "";
        return sTmpFile;
      }
      // GetTempFileName creates a new empty file, which is overwritten with the decoded text as
      // UTF-16, and the caller receives this path instead of the original.
      sTmpFile = System.IO.Path.GetTempFileName();
      outFile = new System.IO.StreamWriter( sTmpFile, false, System.Text.Encoding.Unicode);
      outFile.Write( currentString );
      outFile.Close();
  
      return sTmpFile;
    }
    protected virtual void Dispose(bool A_0) {
      if (A_0) { this.OnDispose(); }
    }
    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
