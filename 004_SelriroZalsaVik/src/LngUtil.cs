/*
 * Looks up localized interface strings from an embedded resource set, one public accessor per
 * resource key. The ResourceManager is created lazily on the first call to any accessor and then
 * shared by all of them. Each accessor turns the language code it is given into a CultureInfo, so
 * the lookup falls back through parent cultures to the neutral resources.
 */
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Selriro.ZalsaVik
{
    public static class LngUtil
    {
        /// <summary>
        /// Stays null until the first accessor runs; each accessor checks it before use, so no
        /// separate setup call is needed.
        /// </summary>
        private static ResourceManager msioRm;

        /// <summary>
        /// The base name must match the embedded resource's namespace and file name in this
        /// assembly, or the first lookup throws MissingManifestResourceException.
        /// </summary>
        private static void getRm()
        { msioRm = new ResourceManager("Selriro.ZalsaVik.Resources.GlosarioToolsUi", Assembly.GetExecutingAssembly()); }

        /// <summary>
        /// The language code must be a culture name the CultureInfo constructor accepts, for
        /// example "es" or "en-US"; an unknown name throws CultureNotFoundException before any
        /// lookup. A key that is absent from every culture gives null.
        /// </summary>
        public static string Dc_AccesoAObjetoDesdeMail(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_AccesoAObjetoDesdeMail", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableTrfAutoriaTitulo(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableTrfAutoriaTitulo", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableTrfAutoria(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableTrfAutoria", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableARevisarTitulo(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableARevisarTitulo", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableARevisar(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableARevisar", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableAAprobarTitulo(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableAAprobarTitulo", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableAAprobar(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableAAprobar", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableARechazoTitulo(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableARechazoTitulo", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableARechazo(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableARechazo", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableAVigenteTitulo(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableAVigenteTitulo", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableAVigente(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableAVigente", new CultureInfo(vivcodLng)); }

        /// <summary>
        /// The numbered variants are separate resource keys, read in the same way as their
        /// unnumbered counterpart.
        /// </summary>
        public static string Dc_VersionableAVigente1(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableAVigente1", new CultureInfo(vivcodLng)); }

        public static string Dc_VersionableAVigente2(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_VersionableAVigente2", new CultureInfo(vivcodLng)); }

        public static string Dc_MailDesdeTest(string vivcodLng)
        { if (msioRm == null) getRm(); return msioRm.GetString("Dc_MailDesdeTest", new CultureInfo(vivcodLng)); }

    }
}
