namespace SpacV2interop {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SpacV2interop.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Dalvedor_ProdInexistente {
            get { return ResourceManager.GetString("Dalvedor_ProdInexistente", resourceCulture); }
        }

        internal static string Dalvedor_EtapInexistente {
            get { return ResourceManager.GetString("Dalvedor_EtapInexistente", resourceCulture); }
        }

        internal static string Dalvedor_FuenInexistente {
            get { return ResourceManager.GetString("Dalvedor_FuenInexistente", resourceCulture); }
        }

        internal static string Dalvedor_ProtInexistente {
            get { return ResourceManager.GetString("Dalvedor_ProtInexistente", resourceCulture); }
        }

        internal static string Dalvedor_IFaceInexistente {
            get { return ResourceManager.GetString("Dalvedor_IFaceInexistente", resourceCulture); }
        }

        internal static string Dalvedor_ClieInexistente {
            get { return ResourceManager.GetString("Dalvedor_ClieInexistente", resourceCulture); }
        }

        internal static string Dalvedor_PuestoNoRegistrado {
            get { return ResourceManager.GetString("Dalvedor_PuestoNoRegistrado", resourceCulture); }
        }

        internal static string Dalvedor_IdInexistente {
            get { return ResourceManager.GetString("Dalvedor_IdInexistente", resourceCulture); }
        }

        internal static string Dalvedor_IdObligatorioNoCargados {
            get { return ResourceManager.GetString("Dalvedor_IdObligatorioNoCargados", resourceCulture); }
        }

        internal static string Dalvedor_CaraExistenteConDifNroObs {
            get { return ResourceManager.GetString("Dalvedor_CaraExistenteConDifNroObs", resourceCulture); }
        }

        internal static string SpacDalvedorMgr_UsuaNoRegistrado {
            get { return ResourceManager.GetString("SpacDalvedorMgr_UsuaNoRegistrado", resourceCulture); }
        }

        internal static string SpacDalvedorMgr_SinAcceso {
            get { return ResourceManager.GetString("SpacDalvedorMgr_SinAcceso", resourceCulture); }
        }

        internal static string SpacDalvedorMgr_ErrorFiltroDesconocido {
            get { return ResourceManager.GetString("SpacDalvedorMgr_ErrorFiltroDesconocido", resourceCulture); }
        }

        internal static string SpacDalvedorMgr_ErrorFiltroFechasObligatorio {
            get { return ResourceManager.GetString("SpacDalvedorMgr_ErrorFiltroFechasObligatorio", resourceCulture); }
        }

        internal static string SpacDalvedorMgr_ErrorFiltroIdDesdeHastaRequiereCodId {
            get { return ResourceManager.GetString("SpacDalvedorMgr_ErrorFiltroIdDesdeHastaRequiereCodId", resourceCulture); }
        }

        internal static string SpacDalvedorMgr_IncorporarId {
            get { return ResourceManager.GetString("SpacDalvedorMgr_IncorporarId", resourceCulture); }
        }

        internal static string DalvedorMgrUi_CaraV_Formula_SolicitarNumero {
            get { return ResourceManager.GetString("DalvedorMgrUi_CaraV_Formula_SolicitarNumero", resourceCulture); }
        }

        internal static string DalvedorMgrUi_CaraV_Formula_SolicitarNumeroDeInstrum {
            get { return ResourceManager.GetString("DalvedorMgrUi_CaraV_Formula_SolicitarNumeroDeInstrum", resourceCulture); }
        }

        internal static string DalvedorMgrUi_FormulaValTblCteManual {
            get { return ResourceManager.GetString("DalvedorMgrUi_FormulaValTblCteManual", resourceCulture); }
        }

        internal static string DalvedorMgrUi_ObsCaraFdE {
            get { return ResourceManager.GetString("DalvedorMgrUi_ObsCaraFdE", resourceCulture); }
        }
    }
}
