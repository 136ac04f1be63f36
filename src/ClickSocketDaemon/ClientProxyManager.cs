/*
 * Starts the ClientProxy executable when needed. Run reads a flag from suClient.ini in the
 * application folder. It returns when that flag is not "Y" or when a process with that name is
 * already running. Otherwise it starts the executable from its fixed path under Program Files, but
 * only if the file exists.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using cspModCommon;

namespace ClickSocketDaemon
{
    public class ClientProxyManager
    {
        private const string INI_SEC = "0002";
        private const string INI_CODE = "77";
        private const string PROCESS_NAME = "ClientProxy";

        private string SuIniPath => Path.Combine(Application.StartupPath, "suClient.ini");

        private string ProxyPath => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), "SoftForum", PROCESS_NAME, "ClientProxy.exe");

        private bool UseVerify => modCommon.IniFile_Read(SuIniPath, INI_SEC, INI_CODE) == "Y";
        

        public void Run()
        {
            if (!UseVerify) return;

            var procs = Process.GetProcessesByName(PROCESS_NAME);
            if (procs.Length > 0) return;

            var finfo = new FileInfo(ProxyPath);
            if (finfo.Exists)
            {
                Process.Start(ProxyPath);
            }
        }
    }
}
