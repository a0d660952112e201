using System;
using System.Runtime.InteropServices;

namespace Selriro.ZalsaVik.Printer
{
    /// <summary>
    /// Helper class to send text or raw data to the printer.  
    /// </summary>
    public class RawPrinterHelper
    {
        // Structure and API declarions:
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public class DOCINFOA
        {
            /// <summary>
            /// Field order and ANSI strings follow the DOC_INFO_1 structure that StartDocPrinterA
            /// reads.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string pDocName;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string pOutputFile;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string pDataType;
        }

        #region Funciones del Windows API

        /// <summary>
        /// The ANSI entry point is used, so the printer name is converted to the system ANSI code
        /// page before lookup.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool OpenPrinter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String szPrinter, out IntPtr hPrinter, IntPtr pd);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Level 1 tells the spooler to read di as a DOC_INFO_1 structure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStruct)] DOCINFOA di);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// dwCount is a byte count. pBytes must point to at least that many bytes of unmanaged
        /// memory, which the caller owns and frees.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

        #endregion


        /// <summary>
        /// Envía una cadena de caracteres en formato ANSI a la Impresora
        /// </summary>
        /// <param name="szPrinterName">Nombre de la Impresora</param>
        /// <param name="pBytes"></param>
        /// <param name="dwCount"></param>
        /// <returns></returns>
        public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            Int32 dwError = 0;
            Int32 dwWritten = 0;
            // szPrinterName must be non-null, since Normalize is called on it.
            IntPtr hPrinter = new IntPtr(0);
            // pOutputFile stays null, so the job goes to the printer's own port. The RAW data type
            // hands the bytes to the device without driver rendering.
            DOCINFOA di = new DOCINFOA();
            // Stays false unless WritePrinter itself succeeds; a failure while opening the printer
            // or starting the document or page leaves it false.
            bool bSuccess = false;

            // Specify the name of the document
            di.pDocName = "My C#.NET RAW Document";
            // Specify the raw Type to accept pure text: RAW or TEXT:
            di.pDataType = "RAW";

            // Open the printer.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                // Start a document.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    // Start a page.
                    if (StartPagePrinter(hPrinter))
                    {
                        // Write bytes to printer.
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        // Each End or Close call runs only when its matching Start or Open
                        // succeeded, in reverse order, so an opened handle is always closed.
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }
            // If fail, get more information about the error
            if (bSuccess == false)
            {
                dwError = Marshal.GetLastWin32Error();
            }
            return bSuccess;
        }


        /// <summary>
        /// Envío de un fichero, byte a byte, a una impresora. 
        /// Principalmente se utiliza para enviar cadenas de comandos en lenguaje Lively o los necesarios según impresora.
        /// </summary>
        /// <param name="szPrinterName">Nombre de la impresora</param>
        /// <param name="szFileName">Nombre del fichero que se desea imprimir</param>
        /// <returns>True=Éxito, False=Fallo</returns>
        public static bool SendFileToPrinter(string szPrinterName, string szFileName)
        {
            // Open the file.
            System.IO.FileStream fs = new System.IO.FileStream(szFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            // Create a BinaryReader on the file.
            System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
            byte[] bytes = new byte[fs.Length];
            bool bSuccess = false;
            // Unmanaged pointer.
            IntPtr pUnmanagedBytes = new IntPtr(0);
            // Convert.ToInt32 throws OverflowException for files longer than Int32.MaxValue bytes,
            // so the whole file must fit in one buffer of under 2 GB.
            int nLength = Convert.ToInt32(fs.Length);
            // Read contents of the file into the array.
            bytes = br.ReadBytes(nLength);
            // Allocate some unmanaged memory for those bytes.
            pUnmanagedBytes = Marshal.AllocCoTaskMem((int)nLength);
            // Copy the managed byte array into the unmanaged array.
            Marshal.Copy(bytes, 0, pUnmanagedBytes, nLength);
            // Send the unmanaged bytes to the printer.
            bSuccess = SendBytesToPrinter(szPrinterName, pUnmanagedBytes, nLength);
            // Free the unmanaged memory that you allocated earlier.
            Marshal.FreeCoTaskMem(pUnmanagedBytes);
            // Closing the reader also closes fs; the second Close has no further effect.
            br.Close();
            fs.Close();
            return bSuccess;
        }


        /// <summary>
        /// Envío de una cadena de caracteres a la Impresora
        /// <param name="szPrinterName">Nombre de la impresora</param>
        /// <param name="szString">Cadena a imprimir</param>
        /// </summary>
        public static bool SendStringToPrinter(string szPrinterName, string szString)
        {
            // dwCount is the string's character count, so the null terminator that
            // StringToCoTaskMemAnsi appends is not sent.
            IntPtr pBytes;
            Int32 dwCount;
            // How many characters are in the string?
            dwCount = szString.Length;
            // Assume that the printer is expecting ANSI text, and then convert
            // the string to ANSI text.
            pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            // Send the converted ANSI string to the printer.
            bool bSuccess = SendBytesToPrinter(szPrinterName, pBytes, dwCount);
            // The ANSI copy is freed only after the blocking send has returned.
            Marshal.FreeCoTaskMem(pBytes);
            return bSuccess;
        }
    }
}
