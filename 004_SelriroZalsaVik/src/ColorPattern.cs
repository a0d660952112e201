/*
 * Holds one process-wide palette of five WinForms colors plus a light background color, converted
 * from a WPF color schema, and applies it to a form's control tree. AsignarColores must run before
 * the getters or actualizarClrControles return useful values, because the array starts out holding
 * default colors. Painting walks the controls recursively. Controls that implement IColorable
 * color themselves from this instance, and the others are painted according to the first six
 * letters of their name.
 */
using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
    public sealed class ColorPattern :  System.IDisposable {
        //singleton
        private static readonly ColorPattern mioColorPattern = new ColorPattern();
        private const int BGDataPanel = 0;
        private const int FGDataPanel = 1;
        private const int FGLineFontGraph = 2;
        private const int BGFormYBGInputDataBox = 3;
        private const int FGTitleYInputDataBox = 4;
        /// <summary>
        /// A shared static array indexed by the constants above; the private constructor allocates
        /// it once, when the singleton is created.
        /// </summary>
        private static System.Drawing.Color[] maoClr; //0:BGPanel,1:FGPanel,2=FGLinea-FontGraph,3=BGFormYBGInputDataBox,4=FGTitleYInputDataBox
        private static System.Drawing.Color mioClrFondoClarito;

        private ColorPattern() {
            maoClr = new System.Drawing.Color[5];
        }
        /// <summary>
        /// Singlenton
        /// </summary>
        /// <returns></returns>
        public static ColorPattern GetColorPattern() {
            return mioColorPattern;
        }
        /// <summary>
        /// Copies each WPF color channel by channel (alpha, red, green, blue) into a System.Drawing
        /// color. The schema's five slots map to the index constants, and the light color goes to
        /// its own field. Calling this again overwrites the palette, but controls that are already
        /// painted keep their old colors until they are painted again.
        /// </summary>
        internal void AsignarColores(Wpf.ColorSchema vioSchema) {
            System.Windows.Media.Color locioClr;
            locioClr = vioSchema.ioClr03BkPnl.ioClr;
            maoClr[BGDataPanel] = System.Drawing.Color.FromArgb(locioClr.A, locioClr.R, locioClr.G, locioClr.B);
            locioClr = vioSchema.ioClr05FgPnl.ioClr;
            maoClr[FGDataPanel] = System.Drawing.Color.FromArgb(locioClr.A, locioClr.R, locioClr.G, locioClr.B);
            locioClr = vioSchema.ioClr02FgLineGraph.ioClr;
            maoClr[FGLineFontGraph] = System.Drawing.Color.FromArgb(locioClr.A, locioClr.R, locioClr.G, locioClr.B);
            locioClr = vioSchema.ioClr01BkPpalYTextBox.ioClr;
            maoClr[BGFormYBGInputDataBox] = System.Drawing.Color.FromArgb(locioClr.A, locioClr.R, locioClr.G, locioClr.B);
            locioClr = vioSchema.ioClr04FgPpalYTextBox.ioClr;
            maoClr[FGTitleYInputDataBox] = System.Drawing.Color.FromArgb(locioClr.A, locioClr.R, locioClr.G, locioClr.B);
            locioClr = vioSchema.ioClrClarito;
            mioClrFondoClarito = System.Drawing.Color.FromArgb(locioClr.A, locioClr.R, locioClr.G, locioClr.B);
        }
        public System.Drawing.Color ioClrBGDataPanel { get { return maoClr[BGDataPanel]; } }
        public System.Drawing.Color ioClrFGLineFontGraph { get { return maoClr[FGLineFontGraph]; } }
        public System.Drawing.Color ioClrFGDataPanel { get { return maoClr[FGDataPanel]; } }
        public System.Drawing.Color ioClrFGTitleYInputDataBox { get { return maoClr[FGTitleYInputDataBox]; } }
        public System.Drawing.Color ioClrBGFormYBGInputDataBox { get { return maoClr[BGFormYBGInputDataBox]; } }
        public System.Drawing.Color ioClrFondoClarito { get { return mioClrFondoClarito; } }
        /// <summary>
        /// Visits every control in the collection and then recurses into its children, so nested
        /// panels, tabs and their contents are reached at any depth.
        /// </summary>
        private void actualizarClrControles(Control.ControlCollection lcoControls) {
            foreach (Control item in lcoControls) {
                if (item is IColorable) {
                    (item as IColorable).Colorear(this);
                } else {
                    //solo pintamos controles que se llamen segun la convencion
                    if (""!=item.Name && item.Name.Length > 6) { 
                        switch (item.Name.Substring(0, 6)) {
                            case "mictxt":
                            case "micdtp":
                            case "mictvw":
                            case "miclvw":
                            case "miccmd":
                            case "miccbo":
                            case "miclst":
                                item.BackColor = ioClrBGFormYBGInputDataBox;
                                item.ForeColor = ioClrFGTitleYInputDataBox;
                                break;
                            // Grids are colored through their default cell style and their
                            // background instead of BackColor and ForeColor.
                            case "micgrd":
                                (item as System.Windows.Forms.DataGridView).DefaultCellStyle.BackColor = ioClrBGFormYBGInputDataBox;
                                (item as System.Windows.Forms.DataGridView).DefaultCellStyle.ForeColor = ioClrFGTitleYInputDataBox;
                                (item as System.Windows.Forms.DataGridView).BackgroundColor = ioClrBGFormYBGInputDataBox;
                                break;
                            case "miclbl":
                                // Labels placed directly on a form take the form's colors; labels
                                // inside any other container take the data-panel colors.
                                if (item.Parent is Form) {
                                    item.BackColor = ioClrBGFormYBGInputDataBox;
                                    item.ForeColor = ioClrFGTitleYInputDataBox;
                                } else {
                                    item.BackColor = ioClrBGDataPanel;
                                    item.ForeColor = ioClrFGDataPanel;
                                }
                                break;
                            case "micpnl":
                            case "mictls":
                            case "mictab":
                            case "mictbp":
                                item.BackColor = ioClrBGDataPanel;
                                item.ForeColor = ioClrFGDataPanel;
                                break;
                        }
                    }
                }
                if (item.Controls != null) actualizarClrControles(item.Controls);
            }
        }
        /// <summary>
        /// Sets the form background first, then colors every descendant control.
        /// </summary>
        public void actualizarClrControles(Form vif) {
            //Fondo
            vif.BackColor = ioClrBGFormYBGInputDataBox;
            actualizarClrControles(vif.Controls);
        }
        /// <summary>
        /// Holds no resources to release; Dispose leaves the singleton's palette untouched.
        /// </summary>
        public void Dispose() {
        }
    }
}
