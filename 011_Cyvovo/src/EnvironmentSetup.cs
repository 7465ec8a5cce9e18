using System;
using System.Resources;

internal class EnvironmentSetup
{
    static bool m_isInited = false;
    /// <summary>
    ///  This function sets the path binaries that we load during tests.
    ///  this function should only be called once, at the beginning of all tests unless the forceInit flag is set.
    ///  
    /// </summary>
    /// <param name="forceInit">If this function is called a second time, not force init will lead to setupinformation change throwing exceptions for already loaded code,
    /// if forced, will set the environment variables once again .</param>
    public static void SetEnvironmentPaths(bool forceInit)
    {
        // Even with forceInit, the PrivateBinPath check below can still end the call early.
        if (m_isInited && forceInit == false)
            return;

        AppDomain domain = AppDomain.CurrentDomain;

        //do not init this environment twice
        if (domain.SetupInformation.PrivateBinPath != null)
            return;

        //this call must be made before the refernce to module1. 
        domain.AssemblyResolve += new ResolveEventHandler(Module1.ModuleLoadExceptionHandler);

    
        // Each segment keeps its trailing ';', which then separates entries in PATH.
        string pathstring = @"\Binaries;\3rdParty\LibPng;\3rdParty\FTGL;\3rdParty\RDF LTD;\3rdParty\CEF\;\3rdParty\GeoSuite\Binaries;\3rdParty\Quadri;\3rdParty\OpenSceneGraph;\3rdParty\OpenSceneGraph\osgPlugins-3.0.1;\3rdParty\mworld;\3rdParty\mLiDAR;\3rdParty\SyncFusion;\3rdParty\Apache;\3rdParty\ZLib;\3rdParty\LibPng;\3rdParty\osgEarth;\3rdParty\Geos;\3rdParty\SqLite;\3rdParty\System.Data.SQLite;\3rdParty\Gdal;\3rdParty\EcwSdk;3rdParty\WindowsAzure;3rdParty\SketchUp;3rdParty\Tekla;\3rdParty\ShapeLib";

        

        // Segments are appended with no separator, so this value is expected to end with one.
        string basePath = Environment.GetEnvironmentVariable("BinariesDeployment");
        
      
        string oldPath = Environment.GetEnvironmentVariable("PATH");
        string newPath = "";

        string path2 = "";

        int pos = 0;

        if (null != pathstring)
        {
            while (pathstring.Length > 0)
            {
                pos = pathstring.IndexOf(';');
                if (pos > -1)
                {
                    // For "\Binaries;" pos is 9, so Substring(1, 9) gives "Binaries;", and a base
                    // of "C:\Deploy\" adds "C:\Deploy\Binaries;".
                    if (pathstring[0] == '\\' || pathstring[0] == '/')
                        path2 = pathstring.Substring(1, pos);
                    else
                        path2 = pathstring.Substring(0, pos + 1);

                    pathstring = pathstring.Substring(pos + 1);

                    newPath = newPath + basePath + path2;
                }
                else
                {
                    pathstring = "";
                }
            };
        }

        // The new folders come first, so they are searched before the existing PATH entries.
        newPath = newPath + oldPath;
        Environment.SetEnvironmentVariable("PATH", newPath);

        domain.SetupInformation.PrivateBinPath = pathstring;

        LogSetup.SetupLog();
    
        m_isInited = true;
    
    }

    public static void SetEnvironmentPaths()
    {
        SetEnvironmentPaths(false);
    }
}
