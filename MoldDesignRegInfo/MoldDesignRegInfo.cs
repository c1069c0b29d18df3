/*
 * Supplies the identity, location and version rule that an add-in registration routine needs, and
 * performs the add-in's own COM registration. Main passes the command-line arguments and a new
 * instance to Utils.DoAddInRegistration. Register and Unregister each call a routine that invokes
 * the matching DllRegisterServer or DllUnregisterServer export of MoldAddin.dll through P/Invoke,
 * keeping any exception and rethrowing it after every entry has run.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;

using InventorRegistration;

class MoldDesignRegInfo : IAddInRegistrationInfo
{
    private string m_guidStr = "{46C2C1F1-725B-4d36-8A2C-F29B8C42E335}";
    private string m_descriptiveName = "RegisterMoldDesign";
    /// <summary>
    /// Location of the assembly running this code, read once when the instance is created.
    /// </summary>
    private string m_executablePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
    private VersionSupportRule[] m_supportedVersions ={
        new VersionSupportRule(VersionSupportType.atLeast, "14.."),

    };

    /// <summary>
    /// One signature shared by the native entry points, so they can be held in one array and called
    /// in a loop.
    /// </summary>
    private delegate void RegisterProc();
    /// <summary>
    /// DllRegisterServer is resolved from MoldAddin.dll when first called, so the DLL must be
    /// findable from this process. A failing HRESULT from either entry point is thrown as an exception.
    /// </summary>
    [DllImport("MoldAddin.dll", EntryPoint = "DllRegisterServer", PreserveSig = false)]
    internal static extern void Register_MOLDADDIN_Dll();

    [DllImport("MoldAddin.dll", EntryPoint = "DllUnregisterServer", PreserveSig = false)]
    internal static extern void Unregister_MOLDADDIN_Dll();

    #region IAddInRegistrationInfo Members

    public string GuidString
    {
        get { return m_guidStr; }
    }

    public string DescriptiveName
    {
        get { return m_descriptiveName; }
    }

    public string ExecutablePath
    {
        get { return m_executablePath; }
    }

    public VersionSupportRule[] SupportedVersions
    {
        get { return m_supportedVersions; }
    }

    private static void Register_ApprenticeUtils_EXE()
    {
        Process process = new Process();
        process.StartInfo.FileName = "ApprenticeUtils.EXE";
        process.StartInfo.Arguments = "-REGSERVER";
        process.Start();
    }

    public void RegisterStandardDlls()
    {
        // Each entry is called in turn, and an exception from one entry does not stop the ones
        // after it; the last exception is thrown once all have run.
        RegisterProc[] procs ={  

                    new RegisterProc(Register_MOLDADDIN_Dll)        };

        Exception failure = null;
        foreach (RegisterProc proc in procs)
        {
            try
            {
                proc();
            }
            catch (Exception e) { failure = e; }
        }
        // Rethrowing the stored exception object with throw resets its stack trace to this line.
        if (failure != null)
            throw failure;
    }

    private static void Unregister_ApprenticeUtils_EXE()
    {
        Process process = new Process();
        process.StartInfo.FileName = "ApprenticeUtils.EXE";
        process.StartInfo.Arguments = "-UNREGSERVER";
        process.Start();
    }

    /// <summary>
    /// Mirrors RegisterStandardDlls: each unregister entry runs even if an earlier one throws, and
    /// the last exception caught is thrown afterwards.
    /// </summary>
    public void UnregisterStandardDlls()
    {
        RegisterProc[] procs ={  

                    new RegisterProc(Unregister_MOLDADDIN_Dll)    };

        Exception failure = null;
        foreach (RegisterProc proc in procs)
        {
            try
            {
                proc();
            }
            catch (Exception e) { failure = e; }
        }
        if (failure != null)
            throw failure;
    }

    public void Register()
    {
        RegisterStandardDlls();


    }

    public void Unregister()
    {
        UnregisterStandardDlls();
    }


    #endregion

    /// <summary>
    /// STAThread puts the main thread in a single-threaded COM apartment, so the COM calls made
    /// during registration run on that thread.
    /// </summary>
    [STAThread]
    public static int Main(string[] args)
    {
        // The value returned by Utils.DoAddInRegistration becomes the process exit code.
        return Utils.DoAddInRegistration(args, new MoldDesignRegInfo());
    }



}
