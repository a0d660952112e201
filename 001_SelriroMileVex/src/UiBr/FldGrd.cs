/*
 * Describes one grid column: field name, caption, a field code, width in pixels, horizontal
 * alignment, detail level, decimal places and an optional colour. The copy constructor chains to
 * the seven-argument constructor, which chains to the six-argument one and then sets the decimals.
 * The static helper returns the highest detail level found in a list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Selriro.MileVex.UiBr
{
    [Serializable]
    public sealed class FldGrd
    {
        /// <summary>
        /// Returns 0 for an empty list, and also when every level is 0 or negative, because the
        /// scan starts from 0.
        /// </summary>
        public static int ivnumMaxNivelDeDetalle(List<FldGrd> vcoFldGrds)
        {
            int ziRetorno = 0;
            foreach (FldGrd zifldgrd in vcoFldGrds)
            {
                if (zifldgrd.ivnumNivelDeDetalle > ziRetorno) ziRetorno = zifldgrd.ivnumNivelDeDetalle;
            }
            return ziRetorno;
        }

        public FldGrd()
        {
        }

        /// <summary>
        /// ioClr is not passed along, so a copy starts with no colour.
        /// </summary>
        public FldGrd(FldGrd vioFldGrdClon): this(vioFldGrdClon.ivnomFld, vioFldGrdClon.ivnomCaption, vioFldGrdClon.ivcodFldEnDV,
            vioFldGrdClon.ivnroAnchoEnPixels, vioFldGrdClon.ieAlignment, vioFldGrdClon.ivnumNivelDeDetalle, vioFldGrdClon.ivnroDecimales)
        {

        }
        public FldGrd(string vivnomFld, string vivnomCaption, string vivcodFldEnDV, short vivnroAnchoEnPixels, 
        System.Windows.Forms.HorizontalAlignment vieAlignment, int vivnumNivelDeDetalle, short vivnroDecimales) : 
            this(vivnomFld, vivnomCaption, vivcodFldEnDV, vivnroAnchoEnPixels, vieAlignment, vivnumNivelDeDetalle)
        {
            // Set after the chained constructor runs; the six-argument constructor alone leaves
            // decimals at 0.
            mivnroDecimales = vivnroDecimales;
        }

        public FldGrd(string vivnomFld, string vivnomCaption, string vivcodFldEnDV, short vivnroAnchoEnPixels,
            System.Windows.Forms.HorizontalAlignment vieAlignment, int vivnumNivelDeDetalle)
        {
            mivnomFld = vivnomFld;
            mivnomCaption = vivnomCaption;
            mivcodFldEnDV = vivcodFldEnDV;
            mivnroAnchoEnPixels = vivnroAnchoEnPixels;
            mieAlignment = vieAlignment;
            mivnumNivelDeDetalle = vivnumNivelDeDetalle;
        }

        string mivnomFld;
        /// <summary>
        /// Nombre de Fld en Tabla de pocisbd
        /// </summary>
        public string ivnomFld { get { return mivnomFld; } set { mivnomFld = value; } }

        string mivnomCaption;
        public string ivnomCaption { get { return mivnomCaption; } set { mivnomCaption = value; } }

        string mivcodFldEnDV;
        public string ivcodFldEnDV { get { return mivcodFldEnDV; } set { mivcodFldEnDV = value; } }

        short mivnroAnchoEnPixels;
        public short ivnroAnchoEnPixels { get { return mivnroAnchoEnPixels; } set { mivnroAnchoEnPixels = value; } }

        System.Windows.Forms.HorizontalAlignment mieAlignment;
        public System.Windows.Forms.HorizontalAlignment ieAlignment { get { return mieAlignment; } set { mieAlignment = value; } }

        int mivnumNivelDeDetalle;
        public int ivnumNivelDeDetalle { get { return mivnumNivelDeDetalle; } set { mivnumNivelDeDetalle = value; } }

        short mivnroDecimales;
        public short ivnroDecimales { get { return mivnroDecimales; } set { mivnroDecimales = value; } }


         /// <summary>
         /// Null means no colour; no constructor sets it, so only the property can.
         /// </summary>
         Color? mioClr = null;


        public Color? ioClr { get { return mioClr; } set { mioClr = value; } }
    }

}
