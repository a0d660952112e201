/*
 * Defines the item kinds and method-step tags that an item's preference contract carries, along
 * with that contract's canvas geometry and a read-only style contract exposing a schema code and
 * image URI.
 */
namespace Selriro.Cylador.SpacPrj {
    public enum eTipoPrjItem {
        /// <summary>
        /// Each XmlEnumAttribute fixes the text used for its member in XML, so Attachment is
        /// written and read as Attachement; changing any of these strings stops existing XML from
        /// matching.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Image")]
        Image = 10,
        [System.Xml.Serialization.XmlEnumAttribute("Attachement")]
        Attachment = 20,
        [System.Xml.Serialization.XmlEnumAttribute("Canvas")]
        Canvas = 30,
    }

    public enum eTipoToolsPrjItem {
        /// <summary>
        /// Zero is the default for an unset field, so an item with no assigned step reads as
        /// NoAsignado; steps within a family are spaced 10 apart.
        /// </summary>
        NoAsignado = 0,
        Cylador_ProjectSelection = 10,
        Cylador_ProjectCharter = 20,
        Cylador_EconomicAnalysis = 30,
        Cylador_StakeholderAnalysis = 40,
        Cylador_IdentificationOfY = 50,
        Cylador_MSA = 60,
        Cylador_Capability = 70,
        Cylador_CauseExplosion = 80,
        Cylador_CausePriorization = 90,
        Cylador_SolutionExplotion = 100,
        Cylador_SolutionPriorization = 110,
        Cylador_SolutionValidation = 120,
        Cylador_SolutionImplementation = 130,
        Cylador_Communication = 140,

        /// <summary>
        /// Each method family starts at its own hundred: Cylador_ from 10, DMAIC from 200, PDCA
        /// from 300.
        /// </summary>
        DMAIC_Define = 200,
        DMAIC_Measure = 210,
        DMAIC_Analyze = 220,
        DMAIC_Improve = 230,
        DMAIC_Control = 240,
        
        PDCA_Plan = 300,
        PDCA_Do = 310,
        PDCA_Check = 320,
        PDCA_Act = 330,
    }

    public interface IPrjItemPref {
        #region Canvas
        double ivvalPtXLeft { get; set; }
        double ivvalPtYTop { get; set; }
        double ivvalCanvasWidth { get; set; }
        double ivvalCanvasHeight { get; set; }
        double ivvalCompresionImagen { get; set; }
        #endregion

        eTipoPrjItem ieTipoPrjItem { get; set; }
        eTipoToolsPrjItem ieTipoToolsPrjItem { get; set; }
    }

    public interface IPrjItemStyle {
        string ivcodSchemaYVersion { get; }
        string ivstrUriImg { get; }
    }
}
