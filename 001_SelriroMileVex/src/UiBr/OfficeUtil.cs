/*
 * Detects Office on the machine and caches each result in a static nullable field for the life of
 * the process. ivnumOfficeVersion reads Excel's path from the App Paths registry key, first under
 * the local-machine hive and then under the current user. It returns the major file version of
 * that executable, or 0 when none is available. The three installation flags only test whether the
 * Excel, Word or PowerPoint COM ProgID resolves, and none of them starts the application.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Selriro.MileVex.UiBr
{
    public static class OfficeUtil
    {
        /// <summary>
        /// Null until first read. 0 is cached when no path is found, but a missing file or a failed
        /// version read leaves it null, so the lookup runs again on the next read.
        /// </summary>
        static int? sivnumOfficeVersion; 
        public static int ivnumOfficeVersion { get {
                if ( !sivnumOfficeVersion.HasValue )
                {
                    //lectura desde el registro

                    const string AppNameKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths";
                    const string AppExecutable = "excel.exe";

                    RegistryKey key = Registry.LocalMachine;
                    string excelPath = null;

                    try
                    {
                        key = key.OpenSubKey(AppNameKey + @"\" + AppExecutable, false);
                        if ( key != null )
                        {
                            // The key's default value, read with the empty name, holds the
                            // executable's full path.
                            excelPath = key.GetValue(String.Empty).ToString();
                        }
                        
                    }
                    catch {}
                    // key is reset to the current-user hive even after a successful machine
                    // lookup; the second lookup itself only runs when no path was found.
                    key = Registry.CurrentUser;
                    if ( string.IsNullOrEmpty(excelPath))
                    {
                        try
                        {
                            key = key.OpenSubKey(AppNameKey + @"\" + AppExecutable, false);
                            if (key != null)
                            {
                                excelPath = key.GetValue(String.Empty).ToString();
                            }
                        }
                        catch { }
                    }

                    if (key != null) key.Close();

                    if ( string.IsNullOrEmpty(excelPath) )
                    {
                        sivnumOfficeVersion = 0;
                    }
                    else
                    {
                        if ( System.IO.File.Exists(excelPath ) ){
                            try
                            {
                                FileVersionInfo vers = FileVersionInfo.GetVersionInfo(excelPath);
                                sivnumOfficeVersion = vers.FileMajorPart;
                            }
                            catch
                            {
                            }
                        }

                    }
                }
                // Returns 0 while nothing is cached.
                if (!sivnumOfficeVersion.HasValue) return 0;
                return sivnumOfficeVersion.Value;
            } }

        static bool? sivblnExcelInstalado;
        static bool? sivblnWordInstalado;
        static bool? sivblnPowerPointInstalado;

        /// <summary>
        /// Same test as AuxXls.ivblnXlsInstalado, but with its own cache, so the two are evaluated
        /// separately.
        /// </summary>
        public static bool ivblnExcelInstalado { get {
                if (!sivblnExcelInstalado.HasValue)
                {
                    try
                    {
                        // Passing true makes an unregistered ProgID throw, and any exception
                        // counts as not installed.
                        Type typeExcel = Type.GetTypeFromProgID("Excel.Application", true);

                        sivblnExcelInstalado = true;
                    }
                    catch (Exception)
                    {
                        sivblnExcelInstalado = false;
                    }
                }
                return sivblnExcelInstalado.Value;
            } }

        public static bool ivblnWordInstalado
        {
            get
            {
                if (!sivblnWordInstalado.HasValue)
                {
                    try
                    {
                        Type typeWord = Type.GetTypeFromProgID("Word.Application", true);

                        sivblnWordInstalado = true;
                    }
                    catch (Exception)
                    {
                        sivblnWordInstalado = false;
                    }
                }
                return sivblnWordInstalado.Value;
            }
        }

        public static bool ivblnPowerPointInstalado
        {
            get
            {
                if (!sivblnPowerPointInstalado.HasValue)
                {
                    try
                    {
                        Type typePowerPoint = Type.GetTypeFromProgID("PowerPoint.Application", true);

                        sivblnPowerPointInstalado = true;
                    }
                    catch (Exception)
                    {
                        sivblnPowerPointInstalado = false;
                    }
                }
                return sivblnPowerPointInstalado.Value;
            }
        }
    }
}
