/*
 * Base line para realizar una fuente propia sobre un formulario:
 * 1. Introducir la fuente (*.ttf <=> privada, postindependiente, el resto, ninguna) como un recurso binario (byte[]) en el proyecto.
 * 2. Obtener los recursos (byte[]) montando una caché por la que dominio de la aplicación (watch por si diferentes dominios acceden a esta).
 * 3. Obtener la PrivateFont o la Font de la caché o de su lugar correspondiente y asignarla al control que corresponda.
 * 4. Para poder usar la PrivateFont recién creada habrá que decirle a cada control del formulario que la use. Es decir forzarles a usar una
 * nueva Font (creada a partir de la PrivateFont definida), en lugar de la que pudieran tener en tiempo de diseño.
 * 5. Y a partir de aquí podremos usar la añadida PrivateFont en cualquier control de ese formulario (control.Font = new Font(MY_PrivateFont, size)
 */

namespace Selriro.ZalsaVik.Fonts
{
    /// <summary>
    /// Hands out WinForms fonts in the family chosen by ColorSchema.ieFontFamily, with one cached
    /// instance per size and weight for the life of the AppDomain.
    /// </summary>
    public static class FontHelper
    {
        #region FontRegular

        private static System.Drawing.Text.PrivateFontCollection sioPFCRegular = null;

        // Unmanaged copy of the regular font; it must stay valid while sioPFCRegular is in use.
        private static System.IntPtr sipPFCRegularMemory = System.IntPtr.Zero;

        //Tal vez los elementos de la colección sean algo así como sistemas privados de creación con varianza en lugar de fuentes concretas
        //Es decir object generadores de objetos
        private static System.Collections.Generic.Dictionary<float, System.Drawing.Font> scoFontRegularBySize = new System.Collections.Generic.Dictionary<float, System.Drawing.Font>();

        /// <summary>
        /// Private font.
        /// </summary>
        private static System.Drawing.Text.PrivateFontCollection ioPFCRegular
        {
            get
            {
                // Built once, on first use. ieFontFamily is read only at that moment, so a later
                // change affects neither this collection nor the fonts already cached.
                if (sioPFCRegular == null)
                {
                    sioPFCRegular = new System.Drawing.Text.PrivateFontCollection();
                    int lcbytesCreatedFont = 0;
                    System.IntPtr lcFontPtr = System.IntPtr.Zero;
                    // Reached only from GetFontRegular's default branch, so the SegoeUI family
                    // never loads this collection. The resource bytes are copied to unmanaged
                    // memory because AddMemoryFont takes a pointer and a length.
                    switch (Selriro.ZalsaVik.Wpf.ColorSchema.ieFontFamily)
                    { 
                      case eFontFamily.SourceSansPro: 
                        lcbytesCreatedFont = Selriro.ZalsaVik.Properties.Resources.SourceSansPro_Regular.Length;
                            lcFontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(lcbytesCreatedFont);
                        System.Runtime.InteropServices.Marshal.Copy(Selriro.ZalsaVik.Properties.Resources.SourceSansPro_Regular, 0, lcFontPtr, lcbytesCreatedFont);
                        break;

                      case eFontFamily.JosefinSans: lcbytesCreatedFont = Selriro.ZalsaVik.Properties.Resources.JosefinSans_Regular.Length;
                            lcFontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(lcbytesCreatedFont);
                            System.Runtime.InteropServices.Marshal.Copy(Selriro.ZalsaVik.Properties.Resources.JosefinSans_Regular, 0, lcFontPtr, lcbytesCreatedFont);
                            break;

                      case eFontFamily.Asap: lcbytesCreatedFont = Selriro.ZalsaVik.Properties.Resources.Asap_Regular.Length;
                            lcFontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(lcbytesCreatedFont);
                            System.Runtime.InteropServices.Marshal.Copy(Selriro.ZalsaVik.Properties.Resources.Asap_Regular, 0, lcFontPtr, lcbytesCreatedFont);
                            break;
                    }
                    
                    
                    sioPFCRegular.AddMemoryFont(lcFontPtr, lcbytesCreatedFont);
                    sipPFCRegularMemory = lcFontPtr;
                }
                return sioPFCRegular;
            }
        }

        /// <summary>
        /// Font (normal) del sistema o privada, en función del caso.
        /// </summary>
        public static System.Drawing.Font GetFontRegular(float vivnumSize)
        {
            System.Drawing.Font loFontRegular = null;
            // The cache is keyed by size only: GetFontRegular(9) called twice returns the same
            // Font instance, so callers must not dispose it.
            if (!scoFontRegularBySize.TryGetValue(vivnumSize, out loFontRegular))
            {
                switch (Selriro.ZalsaVik.Wpf.ColorSchema.ieFontFamily)
                {
                    // Sizes are in points, the default unit of this Font constructor.
                    case eFontFamily.SegoeUI: loFontRegular = new System.Drawing.Font("Segoe UI", vivnumSize, System.Drawing.FontStyle.Regular); break;
                    // Families[0] is the single family added when the collection was built.
                    default: loFontRegular = new System.Drawing.Font(ioPFCRegular.Families[0], vivnumSize); break;
                }
                scoFontRegularBySize.Add(vivnumSize, loFontRegular);
            }
            return loFontRegular;
        }

        #endregion

        #region FontBold

        private static System.Drawing.Text.PrivateFontCollection sioPFCBold = null;

        // Unmanaged copy of the bold font; it must stay valid while sioPFCBold is in use.
        private static System.IntPtr sipPFCBoldMemory = System.IntPtr.Zero;

        //Tal vez los elementos de la colección sean algo así como sistemas privados de creación con varianza en lugar de fuentes concretas
        //Es decir object generadores de objetos
        private static System.Collections.Generic.Dictionary<float, System.Drawing.Font> scoFontBoldBySize = new System.Collections.Generic.Dictionary<float, System.Drawing.Font>();

        /// <summary>
        /// Private font.
        /// </summary>
        private static System.Drawing.Text.PrivateFontCollection ioPFCBold
        {
            get
            {
                if (sioPFCBold == null)
                {
                    sioPFCBold = new System.Drawing.Text.PrivateFontCollection();

                    int lcbytesCreatedFont = 0;
                    System.IntPtr lcFontPtr = System.IntPtr.Zero;
                    // Mirrors the regular collection but loads the Bold resource of the same
                    // family.
                    switch (Selriro.ZalsaVik.Wpf.ColorSchema.ieFontFamily)
                    {
                        case eFontFamily.SourceSansPro:
                            lcbytesCreatedFont = Selriro.ZalsaVik.Properties.Resources.SourceSansPro_Bold.Length;
                            lcFontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(lcbytesCreatedFont);
                            System.Runtime.InteropServices.Marshal.Copy(Selriro.ZalsaVik.Properties.Resources.SourceSansPro_Bold, 0, lcFontPtr, lcbytesCreatedFont);
                            break;

                        case eFontFamily.JosefinSans: lcbytesCreatedFont = Selriro.ZalsaVik.Properties.Resources.JosefinSans_Bold.Length;
                            lcFontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(lcbytesCreatedFont);
                            System.Runtime.InteropServices.Marshal.Copy(Selriro.ZalsaVik.Properties.Resources.JosefinSans_Bold, 0, lcFontPtr, lcbytesCreatedFont);
                            break;

                        case eFontFamily.Asap: lcbytesCreatedFont = Selriro.ZalsaVik.Properties.Resources.Asap_Bold.Length;
                            lcFontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(lcbytesCreatedFont);
                            System.Runtime.InteropServices.Marshal.Copy(Selriro.ZalsaVik.Properties.Resources.Asap_Bold, 0, lcFontPtr, lcbytesCreatedFont);
                            break;
                    }

                    sioPFCBold.AddMemoryFont(lcFontPtr, lcbytesCreatedFont);
                    sipPFCBoldMemory = lcFontPtr;
                }
                return sioPFCBold;
            }
        }

        /// <summary>
        /// Font (negrita) del sistema o privada, en función del caso.
        /// </summary>
        public static System.Drawing.Font GetFontBold(float vivnumSize)
        {
            System.Drawing.Font loFontBold = null;
            // Same rule as the regular cache: one shared instance per size, not to be disposed by
            // callers. Bold and regular sizes are cached separately.
            if (!scoFontBoldBySize.TryGetValue(vivnumSize, out loFontBold))
            {
                switch (Selriro.ZalsaVik.Wpf.ColorSchema.ieFontFamily)
                {
                    case eFontFamily.SegoeUI: loFontBold = new System.Drawing.Font("Segoe UI", vivnumSize, System.Drawing.FontStyle.Bold); break;
                    // Bold style is requested explicitly for the private family, as it is for
                    // Segoe UI.
                    default: loFontBold = new System.Drawing.Font(ioPFCBold.Families[0], vivnumSize, System.Drawing.FontStyle.Bold); break;
                }
                scoFontBoldBySize.Add(vivnumSize, loFontBold);
            }
            return loFontBold;
        }

        #endregion
    }
}
