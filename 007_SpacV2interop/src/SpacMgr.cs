/*
 * Lets COM clients log in against the host application's business libraries and then read session,
 * area, configuration and mail services from them. A static constructor hooks AssemblyResolve, so
 * the domain asks GetAssembly for each library it cannot find. GetAssembly serves those requests
 * from a shared cache, from the loaded assemblies or from the folder in sivstrPathAssemblies.
 * VerificarLogin fills that static folder once, from the SpacV2Uri setting, from a launched
 * program or from a running process, and then VerificarUsuaYPwd checks the user and the
 * permission. The getters below read the SpacPrincipal on Thread.CurrentPrincipal, so they only
 * give real values after a successful login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Configuration;
using System.Threading;
using System.Security.Principal;

using System.Runtime.InteropServices;

using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.Cylador.Spac.Br.G.ginLib;
using Selriro.Cylador.Spac.Ui.G;
using Selriro.Cylador.Spac.Ui.G.gifGUtil;
using Selriro.Cylador.Spac.Br.EV.ginArea;
using Selriro.MileVex.UiBrDc;

namespace SpacV2interop
{
    /// <summary>
    /// 
    /// Expone partes de SPAC V2 para el "consumo" mediante WCF. 
    /// 
    /// </summary>
    [Guid("7D6FC31B-3BFB-4BDD-B6CA-237E1E9E2A0C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpacMgr : ISpacMgr
    {
        /// <summary>
        /// Folder the business libraries are loaded from. It is static and shared by every
        /// instance, stays null until VerificarLogin finds it, and once set it makes later logins
        /// skip the search.
        /// </summary>
        static string sivstrPathAssemblies = null;
        /// <summary>
        /// Value of the SpacV2Uri app setting, read once in the static constructor and used only by
        /// IsSpacV2Disponible.
        /// </summary>
        static string sivstrSpacV2Uri = null;

        /// <summary>
        /// Cache of resolved assemblies, keyed by the full name that was asked for. Once the library
        /// folder is known, a failed lookup is stored as null, so that name is never searched for
        /// again.
        /// </summary>
        static Dictionary<string, Assembly> scoAssemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Runs once, before the first use of the type, which includes the SpacMgr field inside
        /// SpacProdMgr. The handler it adds covers the whole AppDomain, so every failed load from
        /// then on goes through GetAssembly.
        /// </summary>
        static SpacMgr()
        {

            sivstrSpacV2Uri = System.Configuration.ConfigurationManager.AppSettings["SpacV2Uri"];
            AppDomain lioCurrentDomain = System.AppDomain.CurrentDomain;
            lioCurrentDomain.AssemblyResolve += new ResolveEventHandler(lioCurrentDomain_AssemblyResolve);
            
        }
        /// <summary>
        /// Returns the assembly for a full name. It checks the cache first, then the assemblies
        /// already loaded in the domain, then the library folder. Whatever it finds is cached, null
        /// only once the library folder is known. Each read and write of the dictionary holds its
        /// lock.
        /// </summary>
        public static Assembly GetAssembly(string vivstrAssemblyName, AppDomain vioAppDomain, TraceSource vioTc)
        {
            Assembly rio = null;
            bool lblnCacheado;
            // The lock is taken only around the dictionary. Two threads that miss on the same name
            // can both search and load it, and the second write then overwrites the first.
            lock (scoAssemblies) lblnCacheado = scoAssemblies.TryGetValue(vivstrAssemblyName, out rio);
            if (!lblnCacheado)
            {
                // Loaded assemblies are compared by exact FullName, version and public key token
                // included. The loop does not break, so if several assemblies match, the last one
                // in the list is returned.
                var assemblies = vioAppDomain.GetAssemblies();
                for (int i = 0; i < assemblies.Length; i++)
                {
                    if (assemblies[i].FullName == vivstrAssemblyName)
                    {
                        rio = assemblies[i];
                    }
                }
                if (null == rio)
                {
                    rio = FindAssembliesInDirectory(vivstrAssemblyName, vioTc);
                }

                // A miss is cached as null only once the folder is known. A lookup made before
                // login, while the working directory stands in for the folder, is tried again on
                // the next request.
                if (null != rio || !string.IsNullOrEmpty(sivstrPathAssemblies))
                    lock (scoAssemblies) scoAssemblies[vivstrAssemblyName] = rio;

            }
            else
            {
                // A cache hit can still return null, for a name that was already searched for in
                // the known folder and not found.
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Cached Assembly [{1}]", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), vivstrAssemblyName);

            }
            return rio;
        }

        public static Assembly FindAssembliesInDirectory(string vivstrAssemblyFullName, TraceSource vioTc)
        {
            // With no folder known yet, the search falls back to the process's current working
            // directory.
            string ls_strPath = ".";
            if (!string.IsNullOrEmpty(sivstrPathAssemblies))
                ls_strPath = sivstrPathAssemblies;
            vioTc.TraceEvent(TraceEventType.Information, 0, "{0} FindAssembliesInDirectory [{1}/{2}]", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), ls_strPath, vivstrAssemblyFullName);


            Assembly lioAssembly;
            if (vivstrAssemblyFullName.StartsWith("Siberix"))
            {
                // a veces vivstrAssembly viene SOLO con el numero. por ej "Siberix, Version=4.1.0.191,...."
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Siberix", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                // This branch loads one fixed file for every name with this prefix, whatever
                // version or culture the request names. LoadFile throws if the file is missing,
                // and that exception reaches the resolver's caller.
                lioAssembly = Assembly.LoadFile(ls_strPath + "\\Siberix.ReportWriter.dll");
            }
            else if (vivstrAssemblyFullName.StartsWith("MileVex") && !vivstrAssemblyFullName.StartsWith("resources"))
            {
                string[] partes = vivstrAssemblyFullName.Split(new char[] { ',', '.' });
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), partes[0]);
                
                lioAssembly = Assembly.LoadFile(ls_strPath + "\\" + partes[0] + ".dll");
            }
            else
            {
                lioAssembly = null;
                // Every file in the folder is enumerated and filtered by a case-insensitive .dll
                // or .exe ending. The loop stops at the first file whose assembly name matches
                // exactly, so the order of enumeration decides between duplicates.
                foreach (string lsoFile in Directory.EnumerateFiles(ls_strPath, "*.*")
                     .Where(s => s.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase)
                            || s.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase)))
                {
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Trying [{1}]", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), lsoFile);
 
                    Assembly lioAssemblyFound;
                    if (TryLoadAssemblyFromFile(lsoFile, vivstrAssemblyFullName, vioTc, out lioAssemblyFound))
                    {
                        vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Found Assembly [{1}]", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), vivstrAssemblyFullName);
                        lioAssembly = lioAssemblyFound;// para salir del ForEach....
                        break;
                    }
                }
                if (lioAssembly == null)
                {
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Assembly [{1}] NOT FOUND!", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), vivstrAssemblyFullName);
                    vioTc.Flush();
                }
            }
            return lioAssembly;
        }



        /// <summary>
        /// Reports whether one file holds the requested assembly, and loads it if so. Any exception
        /// from reading the file's metadata or loading it, for example with a native DLL, counts as
        /// no match rather than an error.
        /// </summary>
        private static bool TryLoadAssemblyFromFile(string file, string assemblyName, TraceSource vioTc, out Assembly rioAssembly)
        {
            try
            {
                // The path is made absolute before use, because Assembly.LoadFile rejects relative
                // paths.
                file = new FileInfo(file).FullName;
                // GetAssemblyName reads only the file's metadata, so files that do not match are
                // never loaded into the domain.
                if (AssemblyName.GetAssemblyName(file).FullName == assemblyName)
                {
                    rioAssembly = Assembly.LoadFile(file);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            rioAssembly = null;
            return false;
        }
        /// <summary>
        /// Exposes the discovered library folder. It is null until a login has found it.
        /// </summary>
        public static string ivstrSpacV2Location
        {
            get
            {
                return sivstrPathAssemblies;
            }
        }


        /// <summary>
        /// Runs for every failed resolution in the domain. Each call builds a new TraceSource whose
        /// default level is Error, so the Information and Verbose events along this path are
        /// dropped unless the configuration sets another level for SpacV2Interop.
        /// </summary>
        private static Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            TraceSource tc = new TraceSource("SpacV2Interop", SourceLevels.Error);
            tc.TraceEvent(TraceEventType.Information, 0, "{0} SpacMgr.AssemblyResolve [{1}] ", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), args.Name);

            return GetAssembly(args.Name, AppDomain.CurrentDomain, tc);

        }

        /// <summary>
        /// Disponibilidad de Interop
        /// </summary>
        public bool IsSpacV2Disponible
        {

            // Reports availability only: a non-empty SpacV2Uri setting or SpacUiGlob.dll in the
            // working directory is enough. It does not check that the configured location exists
            // or that a login would succeed.
            get
            {
                bool lblnOk = false;

                if (!string.IsNullOrEmpty(sivstrSpacV2Uri))
                    lblnOk = true;
                else
                {
                    if (File.Exists("SpacUiGlob.dll"))
                        lblnOk = true;
                }
                return lblnOk;
            }
        }

        /// <summary>
        /// inicia la comunicación con SPAC y pregunta por el permiso del user actual.
        /// </summary>
        /// <param name="vivstrPermiso"></param>
        /// <returns></returns>
        public bool Login(string vivstrPermiso)
        {
            // A connection number of -1 and a null user lead VerificarUsuaYPwd to show the login
            // dialog with its default connection.
            return VerificarLogin(-1, null, null, vivstrPermiso);
        }

        /// <summary>
        /// IDEM login. pero con la conexion indicada....
        /// </summary>
        /// <param name="vivnumCnn"></param>
        /// <param name="vivstrPermiso"></param>
        /// <returns></returns>
        public bool LoginConCnn(int vivnumCnn, string vivstrPermiso)
        {
            return VerificarLogin(vivnumCnn, null, null, vivstrPermiso);
        }
        /// <summary>
        /// IDEM loginConCnn. pero VERIFICA USUa Y PWD....
        /// 
        /// todos los parametros OBLIGATORIOOS
        /// </summary>
        /// <param name="vivnumCnn"></param>
        /// <param name="vivstrPermiso"></param>
        /// <returns></returns>
        public bool LoginConUsuaYPwd(int vivnumCnn, string vivcodUsua, string vivcodPwd, string vivstrPermiso)
        {
            return VerificarLogin(vivnumCnn, vivcodUsua, vivcodPwd, vivstrPermiso);
        }
        /// <summary>
        /// Overload used for service calls. With vivblnLlamadoDeServicio true, the dialog is never
        /// shown and the credentials are checked directly.
        /// </summary>
        public bool LoginConUsuaYPwd(int vivnumCnn, string vivcodUsua, string vivcodPwd, string vivstrPermiso, TraceSource vioTc, bool vivblnLlamadoDeServicio)
        {
            return VerificarLogin(vivnumCnn, vivcodUsua, vivcodPwd, vivstrPermiso, vioTc, vivblnLlamadoDeServicio);
        }


        internal bool VerificarLogin(int vivnumCnn, string vivcodUsua, string vivcodPwd, string vivstrPermisoEnV2)
        {
            return VerificarLogin(vivnumCnn, vivcodUsua, vivcodPwd, vivstrPermisoEnV2, null, false);
        }
        /// <summary>
        /// Finds the library folder if it is still unknown, then always checks the user and
        /// permission. If the SpacV2Uri value is an existing directory, it is used as is. A value
        /// without ":\" is launched, and the folder is read back from a temp file. A value with
        /// ":\" that is not a directory leads to a search for a running process named spac, which
        /// is started and polled for if none is found.
        /// </summary>
        internal bool VerificarLogin(int vivnumCnn, string vivcodUsua, string vivcodPwd, string vivstrPermisoEnV2, TraceSource vioTc, bool vivblnLlamadoDeServicio)
        {

            if (vioTc == null)
                vioTc = new TraceSource("SpacV2Interop", System.Diagnostics.SourceLevels.Error);
            vioTc.TraceEvent(TraceEventType.Verbose, 0,"Ubicando Dlls PathAssemblies:[{0}] / Exists SpacUiGlob: [{1}]", sivstrPathAssemblies ?? "-", System.IO.File.Exists("SpacUiGlob.dll"));
            // The search runs only while no folder is known and SpacUiGlob.dll is not in the
            // working directory. When that DLL is present, its directory is used implicitly and
            // sivstrPathAssemblies stays null.
            if (string.IsNullOrEmpty(sivstrPathAssemblies) && !File.Exists("SpacUiGlob.dll"))
            {

                StringBuilder lib = new StringBuilder();
                try
                {
                    lib.Append(System.Configuration.ConfigurationManager.AppSettings["SpacV2Uri"]);

                }
                catch (Exception ex)
                {
                    // In an interactive session a config failure shows a message and returns
                    // false. In a service it throws, and the exception text carries the
                    // connection, user and permission.
                    if (Environment.UserInteractive)
                        System.Windows.Forms.MessageBox.Show("VerificarLogin cnn" + vivnumCnn.ToString() + " usua:" + vivcodUsua + " permiso: " + vivstrPermisoEnV2 + " . " + ex.ToString());
                    else throw new Exception("VerificarLogin cnn" + vivnumCnn.ToString() + " usua:" + vivcodUsua + " permiso: " + vivstrPermisoEnV2 + " . " + ex.ToString());
                    return false;
                }
                
                if (string.IsNullOrEmpty(lib.ToString()))
                {
                    if (Environment.UserInteractive)
                        System.Windows.Forms.MessageBox.Show("[SpacV2Uri] Not Found in Config File.");
                    else throw new Exception("[SpacV2Uri] Not Found in Config File.");
                    return false;
                }
               
                if (Directory.Exists(lib.ToString()))
                {
                    sivstrPathAssemblies = lib.ToString();
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "Dlls desde SpacV2Uri:[{0}] ", sivstrPathAssemblies ?? "-");
                }
                else
                {
                    // GetTempFileName creates an empty file, so it is deleted right away. The file
                    // appearing again is the signal that the launched program has answered.
                    string lsoTempFileTxt = Path.GetTempFileName();

                    try
                    {

                        if (File.Exists(lsoTempFileTxt))
                            File.Delete(lsoTempFileTxt);

                        // A drive-rooted value such as C:\folder\app.exe is treated as a local
                        // program. Anything else, such as an http address, is treated as a
                        // deployment URI.
                        bool lbnlWin32Handle = lib.ToString().Contains(@":\");

                        // The temp file path is passed as the ivstrPathExecutingAssemblyInTxt
                        // query parameter of the launch address. The wait below reads whatever
                        // text appears in that file as the folder.
                        lib.AppendFormat("?ivstrPathExecutingAssemblyInTxt={0}", lsoTempFileTxt);
                        vioTc.TraceEvent(TraceEventType.Verbose, 0, "Arranco Spac y espero que escriba ([{0}]) ", lib);
                        
                        if (!lbnlWin32Handle)
                        {
                            Process lioProcess;
                            try
                            {
                                // rundll32 with dfshim.dll ShOpenVerbApplication is the ClickOnce
                                // shell launcher. If it cannot start, the address is handed
                                // straight to the shell.
                                lioProcess = System.Diagnostics.Process.Start("rundll32.exe", "dfshim.dll,ShOpenVerbApplication " + lib.ToString());
                            }
                            catch (Exception ex)
                            {
                                vioTc.TraceEvent(TraceEventType.Verbose, 0, "Error de Arranque: [{0}]. Arranque directo. ", ex.ToString());
                                lioProcess = System.Diagnostics.Process.Start(lib.ToString());
                                
                            }


                            //esperar que cree el archivo (hasta 60 segundos...)
                            int li = 0;
                            // Polls every 100 ms and writes a trace every 100 polls (at li 0, 100,
                            // 200 and so on, roughly every 10 s). After 600 polls, about 60 s, it
                            // gives up.
                            while (!File.Exists(lsoTempFileTxt))
                            {
                                Thread.Sleep(100);// 1/10 de segundo
                                if (li % 100 == 0)
                                {
                                    // cada 10 segundos
                                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "Verificando proceso activo (iter [{0}] / HasExited [{1}]) ", li, lioProcess.HasExited);
                                }
                                li++;
                                // Once the timeout is hit in an interactive session, the message
                                // box appears and the login returns false.
                                if (li == 600)
                                {// 60 segundos
                                    if (Environment.UserInteractive)
                                        System.Windows.Forms.MessageBox.Show("Timeout from SPACv2.");
                                    else throw new Exception("Timeout from SPAC v2");
                                    return false;
                                }
                            }
                            vioTc.TraceEvent(TraceEventType.Verbose, 0, "Archivo hallado, chequeando contenido");
                            // The started process is killed as soon as the file exists. It is
                            // needed only to report its folder.
                            if (!lioProcess.HasExited)
                                lioProcess.Kill();
                            using (StreamReader loStreamReader = new StreamReader(lsoTempFileTxt))
                            {
                                // The whole file text becomes the folder, so any trailing newline
                                // or spaces the writer adds become part of the path used for
                                // loading.
                                sivstrPathAssemblies = loStreamReader.ReadToEnd();
                                vioTc.TraceEvent(TraceEventType.Verbose, 0, "sivstrPathAssemblies: [{0}]) ", sivstrPathAssemblies);
                            }

                        }
                        else {
                            // ya corriendo?
                             vioTc.TraceEvent(TraceEventType.Verbose, 0, "Verificando spac levantado en Win32_Process");
                            // WMI supplies each process's ExecutablePath. The query is joined with
                            // Process.GetProcesses by id and the first process whose name is spac,
                            // in any case, is used. WMI reports ProcessId as uint, hence the
                            // double cast.
                            string WQLQuery = "SELECT ProcessId, ExecutablePath, CommandLine FROM Win32_Process";
                            using (System.Management.ManagementObjectSearcher ManagementObjectSearcher = new System.Management.ManagementObjectSearcher(WQLQuery))
                            {
                                using (System.Management.ManagementObjectCollection ManagementObjectCollection = ManagementObjectSearcher.Get())
                                {
                                    var query =
                                        from p in Process.GetProcesses()
                                        join mo in ManagementObjectCollection.Cast<System.Management.ManagementObject>()
                                            on p.Id equals (int)(uint)mo["ProcessId"]
                                        select new
                                        {
                                            Process = p,
                                            Path = (string)mo["ExecutablePath"],
                                            CommandLine = (string)mo["CommandLine"],
                                        };
                                    foreach (var p in query)
                                    {
                                        vioTc.TraceEvent(TraceEventType.Verbose, 0, "Proceso [{0}]", p.Process.ProcessName);
                                        if (p.Process.ProcessName.ToLower() == "spac")
                                        {
                                            sivstrPathAssemblies = Path.GetDirectoryName(p.Path);
                                            vioTc.TraceEvent(TraceEventType.Information, 0, "Spac (corriendo) en [{0}]", sivstrPathAssemblies);
                                            break;
                                        }
                                    }
                                }
                            }
                            // No running process was found, so the configured path is started
                            // directly and the same WMI search is repeated until a spac process
                            // shows up.
                            if (string.IsNullOrEmpty(sivstrPathAssemblies))
                            {
                                vioTc.TraceEvent(TraceEventType.Information, 0, "sivstrPathAssemblies NULO. Arranco SPAC y espero");
                                Process lioProcess = System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["SpacV2Uri"]);
                                Thread.Sleep(200);// necesario para que alcance a "estar listo"...
                                int li = 0;
                                // Resetting to empty keeps the loop condition true until a process
                                // has been found.
                                sivstrPathAssemblies = "";
                                while (string.IsNullOrEmpty(sivstrPathAssemblies))
                                {

                                    Thread.Sleep(100);// 1/10 de segundo
                                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "Verificando spac levantado en Win32_Process (II)");
                                    WQLQuery = "SELECT ProcessId, ExecutablePath, CommandLine FROM Win32_Process";
                                    using (System.Management.ManagementObjectSearcher ManagementObjectSearcher = new System.Management.ManagementObjectSearcher(WQLQuery))
                                    {
                                        using (System.Management.ManagementObjectCollection ManagementObjectCollection = ManagementObjectSearcher.Get())
                                        {
                                            var query =
                                                from p in Process.GetProcesses()
                                                join mo in ManagementObjectCollection.Cast<System.Management.ManagementObject>()
                                                    on p.Id equals (int)(uint)mo["ProcessId"]
                                                select new
                                                {
                                                    Process = p,
                                                    Path = (string)mo["ExecutablePath"],
                                                    CommandLine = (string)mo["CommandLine"],
                                                };
                                            foreach (var p in query)
                                            {
                                                if (p.Process.ProcessName.ToLower() == "spac")
                                                {
                                                    sivstrPathAssemblies = Path.GetDirectoryName(p.Path);
                                                    vioTc.TraceEvent(TraceEventType.Information, 0, "Spac (corriendo) en [{0}] (II)", sivstrPathAssemblies);
                                                    // lioProcess is switched to the process actually
                                                    // found, so the kill after the loop ends the spac
                                                    // process found, which may not be the one started.
                                                    lioProcess = p.Process;
                                                    break;
                                                }

                                            }

                                        }
                                    }


                                    li++;
                                    // Gives up after 40000 polls. As in the first wait, an
                                    // interactive session gets a message and false, while a
                                    // service gets an exception.
                                    if (li == 40000)
                                    {// 400 segundos
                                        if (Environment.UserInteractive)
                                            System.Windows.Forms.MessageBox.Show("Timeout from SPACv2 (" + System.Configuration.ConfigurationManager.AppSettings["SpacV2Uri"] + ")");
                                        else throw new Exception("Timeout from SPAC v2(" + System.Configuration.ConfigurationManager.AppSettings["SpacV2Uri"] + ")");
                                        return false;
                                    }
                                }
                                if (!lioProcess.HasExited)
                                    lioProcess.Kill();

                            }
                        
                        
                        }
                    }
                    catch (Exception e)
                    {
                        // Every failure in this block is traced as Critical and rethrown as a new
                        // Exception carrying the original text. This includes the non-interactive
                        // timeout exceptions.
                        string lsoMsg = string.Format("[{0} - cnn {1} usua {2} ] Error:{3}", vivnumCnn, vivcodUsua, lib.ToString(), e.ToString());
                        vioTc.TraceEvent(TraceEventType.Critical, 1, lsoMsg);
                        throw new Exception(lsoMsg);
                    }

                    vioTc.TraceEvent(TraceEventType.Information, 0, "sivstrPathAssemblies [{0}] (III)", sivstrPathAssemblies);

                    // The temp file is removed only on the normal path; the rethrow above leaves
                    // it behind.
                    if (System.IO.File.Exists(lsoTempFileTxt))
                        System.IO.File.Delete(lsoTempFileTxt);

                }
            }
            // Verification runs on every call, including those where the folder was found earlier
            // or was never needed.
            return VerificarUsuaYPwd(vivnumCnn, vivcodUsua, vivcodPwd, vivstrPermisoEnV2, vioTc, vivblnLlamadoDeServicio);
        }

        private bool VerificarUsuaYPwd(int vivnumCnn, string vivcodUsua, string vivcodPwd, string vivstrPermisoEnV2, TraceSource vioTc)
        {
            return VerificarUsuaYPwd(vivnumCnn, vivcodUsua, vivcodPwd, vivstrPermisoEnV2, vioTc, false);
        }
        /// <summary>
        /// Three cases. Outside a service with no user, the login dialog is shown, with the given
        /// connection unless it is -1, and a DialogResult of No returns false. Outside a service
        /// with a user, and in every service call, a SpacPrincipal is built from the credentials,
        /// and any result other than UsuaAutenticado throws SecurityException. The permission check
        /// then follows.
        /// </summary>
        private bool VerificarUsuaYPwd(int vivnumCnn, string vivcodUsua, string vivcodPwd, string vivstrPermisoEnV2, TraceSource vioTc, bool vivblnLlamadoDeServicio )
        {
            if (vioTc != null)
            {
                vioTc.TraceEvent(TraceEventType.Information, 0, "Conectando Usuario: [{0}] cnn [{1}] permiso [{2}] assemblies en [{3}]", vivcodUsua ?? "-", vivnumCnn,vivstrPermisoEnV2 ?? "-", sivstrPathAssemblies ?? "-");
                vioTc.Flush();
            }
            if (!vivblnLlamadoDeServicio)
            {
                if (string.IsNullOrEmpty(vivcodUsua))
                {
                    gifGLogin loFrmLoginSpac = null;
                    if (vivnumCnn == -1)
                        loFrmLoginSpac = new gifGLogin();
                    else
                        loFrmLoginSpac = new gifGLogin(vivnumCnn);
                    loFrmLoginSpac.ShowDialog();

                    if (loFrmLoginSpac.DialogResult == System.Windows.Forms.DialogResult.No)
                    {
                        if (vioTc != null)
                        {
                            vioTc.TraceInformation("Conectando NO POsible");
                            vioTc.Flush();
                        }
                        return false;
                    }
                }
                else
                {
                    // no abro el form, porq eso NO VERIFICA PWD/USER. el truco es abrir un 
                    // spac principal. este verifica y segun los casos tira excepcion...
                    // SpacPrincipal envía excepcion de INTENTOS FALLIDOS
                    var loSpacPrincipal = new Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal(vivnumCnn, vivcodUsua, vivcodPwd);
                    if (loSpacPrincipal.ieResultadoAutenticacion != eResultadoAutenticacion.UsuaAutenticado)
                    {
                        throw new System.Security.SecurityException(String.Format("User NOT AUTHENTICATED ({0}) (User: {1} Cnn: {2})", loSpacPrincipal.ieResultadoAutenticacion.ToString(), vivcodUsua, vivnumCnn));
                    }

                }


            }
            else
            {
                var loSpacPrincipal = new Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal(vivnumCnn, vivcodUsua, vivcodPwd);
                if (loSpacPrincipal.ieResultadoAutenticacion != eResultadoAutenticacion.UsuaAutenticado)
                {
                    throw new System.Security.SecurityException(String.Format("User NOT AUTHENTICATED ({0}) (User: {1} Cnn: {2})", loSpacPrincipal.ieResultadoAutenticacion.ToString(), vivcodUsua, vivnumCnn));
                }

            }

            // The role check uses the static SpacPrincipal.ioSpacPrincipal, not the local instance
            // built above.
            var vioSpacPrincipal = SpacPrincipal.ioSpacPrincipal;


            // A null or empty permission skips the role check, so a successful authentication
            // alone returns true.
            if (!string.IsNullOrEmpty(vivstrPermisoEnV2))
            {

                // The permission "Ing" is exempt from IsInRole and always passes.
                if (vivstrPermisoEnV2 != "Ing")// todos menos ingenieria...
                {
                    if (!vioSpacPrincipal.IsInRole(vivstrPermisoEnV2))
                    {
                        // A missing role yields false with a message naming the connection and
                        // user in an interactive session, and a SecurityException in a service.
                        if (Environment.UserInteractive)
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format(Resource1.SpacDalvedorMgr_SinAcceso, vivstrPermisoEnV2)+" (cnn="+vivnumCnn.ToString()+")  (usua="+ vivcodUsua+") ");
                            return false;
                        }
                        else
                            throw new System.Security.SecurityException(string.Format(Resource1.SpacDalvedorMgr_SinAcceso, vivstrPermisoEnV2));
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// el logo de la empresa en cuierstion 
        /// null si falla
        /// </summary>
        public System.Drawing.Image ioimgLogo
        {
            get
            {
                // Reads the principal of the calling thread only. On a thread where no login set a
                // SpacPrincipal, the logo is null.
                SpacPrincipal vioSpacPrincipal = (System.Threading.Thread.CurrentPrincipal as SpacPrincipal);
                if(null==vioSpacPrincipal)
                    return null;
                else
                    return vioSpacPrincipal.ioimgLogo;
            }
        }
        public string GetivcodUsua()
        {
            // These getters check for SpacBRG.dll, where the login checks SpacUiGlob.dll. With no
            // folder and no such file they return a neutral value without touching the principal.
            if (string.IsNullOrEmpty(sivstrPathAssemblies) && !File.Exists("SpacBRG.dll"))
                return "";
            else
                return GetivcodUsuaConConexion();
        }

        /// <summary>
        /// Returns -1 both when the libraries cannot be located and when the thread has no
        /// SpacPrincipal.
        /// </summary>
        public int GetIvnumCnn()
        {
            if (string.IsNullOrEmpty(sivstrPathAssemblies) && !File.Exists("SpacBRG.dll"))
                return -1;
            else if (System.Threading.Thread.CurrentPrincipal as SpacPrincipal != null)
            {
                return (System.Threading.Thread.CurrentPrincipal as SpacPrincipal).ivnumCnn;
            }
            return -1;
        }

        public eTipoCnn GetIeTipoCnn()
        {
            // Falls back to NoInicializada when no session is available.
            if (string.IsNullOrEmpty(sivstrPathAssemblies) && !File.Exists("SpacBRG.dll"))
                return eTipoCnn.NoInicializada;
            else if (System.Threading.Thread.CurrentPrincipal as SpacPrincipal != null)
            {
                return (System.Threading.Thread.CurrentPrincipal as SpacPrincipal).ieTipoCnn;
            }
            return eTipoCnn.NoInicializada;
        }

        private string GetivcodUsuaConConexion()
        {
            if (System.Threading.Thread.CurrentPrincipal as SpacPrincipal != null)
            {

                return (System.Threading.Thread.CurrentPrincipal as SpacPrincipal).ivcodUsua;
            }
            return "";
        }
        public string GetivnomUsua()
        {
            if (string.IsNullOrEmpty(sivstrPathAssemblies) && !File.Exists("SpacBRG.dll"))
                return "";
            else
                return GetivnomUsuaConConexion();
        }

        private string GetivnomUsuaConConexion()
        {
            if (System.Threading.Thread.CurrentPrincipal as SpacPrincipal != null)
            {

                return (System.Threading.Thread.CurrentPrincipal as SpacPrincipal).ivnomUsua;
            }
            return "";
        }
        public string GetivnomArea()
        {
            string lsoivnomArea = null;
            // Uses the cached current workstation. Null is returned when there is none or when its
            // area code is null or empty; otherwise the name comes from the area cache.
            VPue loVPue = VPues.Cache.ioVPueActual;
            if (loVPue != null)
            {

                if (!string.IsNullOrEmpty(loVPue.ivcodArea))
                {
                    lsoivnomArea = VAreas.Cache.ivnomArea(loVPue.ivcodArea);
                }
            }

            return lsoivnomArea;
        }
        /// <summary>
        /// Unlike GetivnomArea, an empty area code is returned as is rather than as null.
        /// </summary>
        public string GetivcodArea()
        {
            VPue loVPue = VPues.Cache.ioVPueActual;
            if (loVPue != null)
            {

                return loVPue.ivcodArea;
            }
            return null;
        }

        /// <summary>
        /// valor de Config...
        /// </summary>
        /// <param name="vivcodProp"></param>
        /// <returns></returns>
        public string GetivnomValorConfig(string vivcodProp)
        {
            // The AppSettings indexer gives null for a missing key. The catch turns a
            // configuration that cannot be read into an empty string, so callers can see either
            // value.
            try
            {
                return System.Configuration.ConfigurationManager.AppSettings[vivcodProp];
            }
            catch
            {
                return "";
            }

        }
        
        /// <summary>
        /// permite guardar cualquier cosa en localStorage
        /// </summary>
        /// <param name="vivcodProp"></param>
        /// <param name="vivstrDefault"></param>
        /// <returns></returns>
        public string GetValorDeLocalStorage(string vivcodProp,string vivstrDefault)
        {
            return Selriro.MileVex.UiBrDc.StorageHelper.Load(vivcodProp,vivstrDefault);
        }
        public void SetValorDeLocalStorage(string vivcodProp, string vivstr)
        {
            Selriro.MileVex.UiBrDc.StorageHelper.Save(vivcodProp, vivstr);
        }
        /// <summary>
        /// Builds the mail, adds at most one attachment when a path is given, and returns the
        /// string from Enviar. The wait cursor is shown for the length of the send.
        /// </summary>
        public string EnviarEMail(string vivcodObjeto, string vivcodId, string vivstrAsunto, string vivstrMsg, string vivstrDestinatarios,
            string vivstrPathFileAttach, string vivnomFileAttach)
        {
            var loMail = new Selriro.Cylador.Spac.Br.G.ginMisc.EMail(vivcodObjeto, vivcodId, vivstrAsunto, vivstrMsg, vivstrDestinatarios);

            if (!string.IsNullOrEmpty(vivstrPathFileAttach))
                loMail.AddAdjDirecto(vivstrPathFileAttach, vivnomFileAttach);

            
            System.Windows.Forms.Application.UseWaitCursor = true;
            string rio = loMail.Enviar();
            System.Windows.Forms.Application.UseWaitCursor = false;

            return rio;
        }

    }
}
