/*
 * A modal prompt that asks for one value (typed text or number, a date, a date and time, a yes/no
 * tick, or a choice from a list) and exposes it once the user confirms. Each constructor builds
 * the designer controls, applies the shared color pattern, sets the title and shows the input
 * control for the requested kind; the list constructors show the combo box instead of the text
 * box. OK, or Return in the text box, runs ValidarInput, which checks the entry against
 * mieGInputBoxTipo, the mandatory flag and an optional pattern, stores the converted value in
 * mioResultado and only then sets DialogResult to OK. Callers set ivblnObligatorio, AsignarRegEx
 * and ioLocation before showing the dialog, and read ioResultado or ivstrResultadoComoDatoEmbebido
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Selriro.MileVex.UiBrDc;
using System.Text.RegularExpressions;

namespace Selriro.ZalsaVik
{
    public partial class gifGInputBox : Form, IColorable
    {
        /// <summary>
        /// Chains to the main constructor with the text left unmasked.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, eTipoDatoEmbebidoCorto vieGInputBoxTipo, Object vioDefault)
            : this(vivstrTitulo, vieGInputBoxTipo, vioDefault, false)
        {
        }

        /// <summary>
        /// The default value must fit the kind: Fecha and FechaHora cast it to DateTime, SiNo
        /// ignores anything that is not a Boolean, and every other kind puts its ToString into the
        /// text box.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, eTipoDatoEmbebidoCorto vieGInputBoxTipo, Object vioDefault, bool vivblnOcultarTexto)
        {
            InitializeComponent();

            this.Colorear(ColorPattern.GetColorPattern());

            // Masking requested here applies to any kind; TextoPassword also masks in the switch
            // below.
            if (vivblnOcultarTexto) {
                mictxtValor.PasswordChar = '*';
            }
            miclblTitulo.Text = vivstrTitulo;

            // Stored so ValidarInput and the KeyPress filter know which conversion and filtering
            // to apply.
            mieGInputBoxTipo = vieGInputBoxTipo;
            switch (vieGInputBoxTipo)
            {
                case eTipoDatoEmbebidoCorto.NumeroEntero:
                case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
                    this.mictxtValor.TextAlign = HorizontalAlignment.Right;
                    break;
                case eTipoDatoEmbebidoCorto.TextoPassword:
                    this.mictxtValor.PasswordChar = '*';
                    this.mictxtValor.TextAlign = HorizontalAlignment.Left;
                    break;
                case eTipoDatoEmbebidoCorto.Texto:
                case eTipoDatoEmbebidoCorto.TextoEMail:
                case eTipoDatoEmbebidoCorto.TextoCodigo:
                    this.mictxtValor.TextAlign = HorizontalAlignment.Left;
                    break;
                case eTipoDatoEmbebidoCorto.Fecha:
                    micdtp1.Visible = true;
                    mictxtValor.Visible = false;
                    break;
                case eTipoDatoEmbebidoCorto.FechaHora:
                    micdtp1.Visible = true;
                    micdtp2.Visible = true;
                    mictxtValor.Visible = false;
                    break;
                case eTipoDatoEmbebidoCorto.SiNo:
                    micchk1.Visible = true;
                    break;            
            }
            // A null default leaves every control at its designer or picker default.
            if (vioDefault != null)
            {
                if (vieGInputBoxTipo == eTipoDatoEmbebidoCorto.Fecha || vieGInputBoxTipo == eTipoDatoEmbebidoCorto.FechaHora)
                {
                    // Both pickers get the same value; micdtp2 only displays hours and minutes,
                    // and for Fecha it stays hidden.
                    micdtp1.Value = (DateTime)vioDefault;
                    micdtp2.Value = (DateTime) vioDefault;
                }
                else
                {
                    if (vieGInputBoxTipo == eTipoDatoEmbebidoCorto.SiNo)
                    {
                        if (vioDefault is Boolean) micchk1.Checked = (Boolean)vioDefault;
                    }
                    else mictxtValor.Text = vioDefault.ToString();
                }
            }
        }

        /// <summary>
        /// The dictionary keys go into mcvnroOpcionesEnum in enumeration order, parallel to the
        /// combo items, so the chosen index maps back to its key. Example: entries 5 "A" and 9 "B";
        /// picking "B" (index 1) makes the result the short 9.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, Dictionary<short, string> vces, int vivnroIdxDefault)
        {
            InitializeComponent();

            this.Colorear(ColorPattern.GetColorPattern());

            miclblTitulo.Text = vivstrTitulo;

            foreach (var ke in vces)
            {
                miccboOpciones.Items.Add(ke.Value);
                mcvnroOpcionesEnum.Add(ke.Key);
            }
            // An out-of-range index, such as -1 or one equal to the item count, leaves nothing
            // selected.
            if (-1 < vivnroIdxDefault && vivnroIdxDefault < miccboOpciones.Items.Count) miccboOpciones.SelectedIndex = vivnroIdxDefault;

            miccboOpciones.Visible = true;
            mictxtValor.Visible = false;
        }

        /// <summary>
        /// Each observation string lines up with the option at the same index and is shown under
        /// the buttons when that option is selected.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, List<string> vcvstrOpciones, List<string> vcvstrObsOpciones, int vivnroIdxDefault)
        {
            InitializeComponent();

            this.Colorear(ColorPattern.GetColorPattern());

            miclblTitulo.Text = vivstrTitulo;

            // Assigned before the items are filled because setting SelectedIndex below raises
            // SelectedIndexChanged, which reads this list.
            this.mcvstrObsOpciones = vcvstrObsOpciones;
            foreach (string ke in vcvstrOpciones)
            {
                miccboOpciones.Items.Add(ke);
            }
            if (-1 < vivnroIdxDefault && vivnroIdxDefault < vcvstrOpciones.Count) miccboOpciones.SelectedIndex = vivnroIdxDefault;

            miccboOpciones.Visible = true;
            mictxtValor.Visible = false;
        }

        /// <summary>
        /// With no keys given, the result after OK is the zero-based index of the chosen text.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, List<string> vcvstrOpciones, int vivnroIdxDefault)
        {
            InitializeComponent();

            this.Colorear(ColorPattern.GetColorPattern());

            miclblTitulo.Text = vivstrTitulo;

            foreach (string ke in vcvstrOpciones)
            {
                miccboOpciones.Items.Add(ke);
            }
            if (-1 < vivnroIdxDefault && vivnroIdxDefault < vcvstrOpciones.Count) miccboOpciones.SelectedIndex = vivnroIdxDefault;

            miccboOpciones.Visible = true;
            mictxtValor.Visible = false;
        }


        /// <summary>
        /// Only each item's description is shown; the result is the index into the collection, not
        /// the item.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, UiBr.IVSelCollection vcoVs, int vivnroIdxDefault)
        {
            InitializeComponent();

            this.Colorear(ColorPattern.GetColorPattern());

            miclblTitulo.Text = vivstrTitulo;

            foreach (UiBr.IVSelItem ke in vcoVs)
            {
                miccboOpciones.Items.Add(ke.ivstrDescripcion);
            }
            if (-1 < vivnroIdxDefault && vivnroIdxDefault < vcoVs.Count) miccboOpciones.SelectedIndex = vivnroIdxDefault;

            miccboOpciones.Visible = true;
            mictxtValor.Visible = false;
        }

        /// <summary>
        /// Same as the collection overload: descriptions shown, index returned.
        /// </summary>
        public gifGInputBox(string vivstrTitulo, List<UiBr.IVSelItem> vcoVs, int vivnroIdxDefault)
        {
            InitializeComponent();

            this.Colorear(ColorPattern.GetColorPattern());

            miclblTitulo.Text = vivstrTitulo;
            foreach (UiBr.IVSelItem ke in vcoVs)
            {
                miccboOpciones.Items.Add(ke.ivstrDescripcion);
            }
            if (-1 < vivnroIdxDefault && vivnroIdxDefault < vcoVs.Count) miccboOpciones.SelectedIndex = vivnroIdxDefault;

            miccboOpciones.Visible = true;
            mictxtValor.Visible = false;
        }

        /// <summary>
        /// The pattern is consulted only for the text kinds; a null holder or an empty pattern
        /// skips the check.
        /// </summary>
        public void AsignarRegEx(RegExHolder vioRegExHolder)
        {
            mioRegExHolder = vioRegExHolder;
        }

        /// <summary>
        /// Delegates recoloring of this form and its controls to the pattern's
        /// actualizarClrControles.
        /// </summary>
        public void Colorear(ColorPattern vioColorPattern)
        {
            vioColorPattern.actualizarClrControles(this);
        }

        /// <summary>
        /// Texto is what the list constructors rely on, since they never set the type.
        /// </summary>
        private eTipoDatoEmbebidoCorto mieGInputBoxTipo = eTipoDatoEmbebidoCorto.Texto;
        /// <summary>
        /// Remains null until ValidarInput succeeds.
        /// </summary>
        private Object mioResultado = null;
        /// <summary>
        /// Set only by the ioLocation setter and read on every activation.
        /// </summary>
        private bool mivblnLocationManual = false;
        private bool mivblnObligatorio = false;
        private RegExHolder mioRegExHolder = null;

        /// <summary>
        /// Returns false to keep the dialog open; on true, mioResultado holds the value converted
        /// for the current kind.
        /// </summary>
        private bool ValidarInput()
        {
            if (mivblnObligatorio)
            {
                // Trimming makes whitespace-only input count as empty.
                if (string.IsNullOrEmpty(mictxtValor.Text.Trim()))
                {
                    MessageBox.Show(Resources.GlosarioToolsUi.UiBr_SeDebeIngresarUnValor);
                    return false;
                }
            }

            if (eTipoDatoEmbebidoCorto.NumeroEntero == mieGInputBoxTipo)
            {
                int vinroValorResultado;
                // Parsed with the current culture; "1.5" or a value outside the Int32 range fails.
                if (!Int32.TryParse(mictxtValor.Text, out vinroValorResultado)) {
                    CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGInputBox_ParseInt);
                    mictxtValor.Focus();
                    return false;
                }

                mioResultado = vinroValorResultado;
            }
            else if (eTipoDatoEmbebidoCorto.NumeroPuntoFlotante == mieGInputBoxTipo)
            {
                // Blank input fails here without any message.
                if (mictxtValor.Text.Trim() == "") return false;
                // Val yields a nullable number, with no value when the text cannot be read.
                var vinroValorResultado = UiBrDc.Math.MathAux.Val(mictxtValor.Text);
                if (!vinroValorResultado.HasValue) {
                    CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGInputBox_ParseFloat);
                    mictxtValor.Focus();
                    return false;
                }

                mioResultado = vinroValorResultado;
            }
            else if (eTipoDatoEmbebidoCorto.Texto == mieGInputBoxTipo || eTipoDatoEmbebidoCorto.TextoCodigo == mieGInputBoxTipo || eTipoDatoEmbebidoCorto.TextoPassword == mieGInputBoxTipo || eTipoDatoEmbebidoCorto.TextoEMail == mieGInputBoxTipo)
            {

                if (eTipoDatoEmbebidoCorto.TextoEMail == mieGInputBoxTipo)
                {
                    // Addresses that IsEMailSendable rejects keep the dialog open.
                    if (!AuxTipoDatoEmbebidoCorto.IsEMailSendable(this.mictxtValor.Text))
                    {
                        CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGInputBox_ParseEMail);
                        mictxtValor.Focus();
                        return false;
                    }
                }
                else if (eTipoDatoEmbebidoCorto.TextoCodigo == mieGInputBoxTipo)
                {
                    // Written back into the text box, so the visible text, the pattern check and
                    // the returned text all use the formatted code.
                    this.mictxtValor.Text = UiBr.AuxBr.GetCodFormatted(this.mictxtValor.Text);
                }

                // A non-empty pattern is checked against the text as it stands after any
                // reformatting above.
                if (mioRegExHolder != null)
                {
                    if (!string.IsNullOrEmpty(mioRegExHolder.ivstrRegEx))
                    {
                        // Regex.IsMatch succeeds on a match anywhere in the text unless the
                        // pattern is anchored; for example the pattern \d+ accepts "ab1".
                        if (!Regex.IsMatch(mictxtValor.Text, mioRegExHolder.ivstrRegEx))
                        {
                            if (!string.IsNullOrEmpty(mioRegExHolder.ivstrMsgInvalidRegEx))
                            {
                                MessageBox.Show(mioRegExHolder.ivstrMsgInvalidRegEx);
                            }
                            else
                            {
                                // Without a custom message, the user sees both the entered text
                                // and the raw pattern.
                                MessageBox.Show(string.Format("Invalid Format (received [{0}], expected [{1}])", mictxtValor.Text, mioRegExHolder.ivstrRegEx));
                            }
                            return false;
                        }
                    }
                }

                if (miccboOpciones.Visible)
                {
                    // The list constructors leave the type at strx, so a list choice is read here:
                    // the dictionary key when keys were given, otherwise the zero-based index (-1
                    // when nothing is chosen).
                    if (mcvnroOpcionesEnum.Count > 0 && miccboOpciones.SelectedIndex > -1) mioResultado = mcvnroOpcionesEnum[miccboOpciones.SelectedIndex];
                    else mioResultado = miccboOpciones.SelectedIndex;
                }
                else mioResultado = mictxtValor.Text;
            }
            else if (eTipoDatoEmbebidoCorto.Fecha == mieGInputBoxTipo)
            {
                // Keeps only the picked day; the time part is midnight.
                mioResultado = new DateTime(micdtp1.Value.Year, micdtp1.Value.Month, micdtp1.Value.Day);
            }
            else if (eTipoDatoEmbebidoCorto.FechaHora == mieGInputBoxTipo)
            {
                // Date comes from the first picker, hour and minute from the second, and seconds
                // are always zero.
                mioResultado = new DateTime(micdtp1.Value.Year, micdtp1.Value.Month, micdtp1.Value.Day, micdtp2.Value.Hour, micdtp2.Value.Minute, 0);
            }
            else if (eTipoDatoEmbebidoCorto.SiNo == mieGInputBoxTipo)
            {
                // Stored as a boxed bool.
                mioResultado = micchk1.Checked;
            }
            else
            {
                // Kinds not handled above use the same list or text rule as the text branch.
                if (miccboOpciones.Visible)
                {
                    if (mcvnroOpcionesEnum.Count > 0 && miccboOpciones.SelectedIndex > -1) mioResultado = mcvnroOpcionesEnum[miccboOpciones.SelectedIndex];
                    else mioResultado = miccboOpciones.SelectedIndex;
                }
                else mioResultado = mictxtValor.Text;
            }
            return true;
        }

        /// <summary>
        /// Setting DialogResult closes a modally shown form; on failed validation the dialog stays
        /// open for correction.
        /// </summary>
        private void miccmdOk_Click(object sender, EventArgs e)
        {
            if (!ValidarInput()) return;

            this.DialogResult = DialogResult.OK;
        }

        private void miccmdCancelar_Click(object sender, EventArgs e)
        {
            // Cancel leaves mioResultado as it was.
            this.DialogResult = DialogResult.Cancel;
        }

        public Object ioResultado
        {
            get
            {
                return mioResultado;
            }
        }

        /// <summary>
        /// For text input, the stored result is turned into its embedded-data string according to
        /// the kind.
        /// </summary>
        public string ivstrResultadoComoDatoEmbebido
        {
            get
            {
                // Whenever the combo has items, the selected item's text ("" with none selected)
                // is returned rather than the stored result.
                if (this.miccboOpciones.Items.Count > 0) return Convert.ToString(this.miccboOpciones.SelectedItem);
                else return AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto(mioResultado, mieGInputBoxTipo);
            }
        }

        /// <summary>
        /// When true, OK fails while the text box holds only blanks.
        /// </summary>
        public bool ivblnObligatorio
        {
            get
            {
                return mivblnObligatorio;
            }
            set
            {
                mivblnObligatorio = value;
            }
        }

        /// <summary>
        /// Only NumeroPuntoFlotante is filtered; every other kind accepts any key.
        /// </summary>
        private void mictxtValor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (mieGInputBoxTipo == eTipoDatoEmbebidoCorto.NumeroPuntoFlotante)
            {
                // Either '.' or ',' is swapped to the other when it differs from the culture
                // decimal separator; with a ',' separator, typing '.' inserts ','. Otherwise only
                // digits, backspace (char 8), '-', '.' and ',' pass, and other keys are swallowed
                // through Handled.
                if (e.KeyChar == '.' && System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".") e.KeyChar = ',';
                else if (e.KeyChar == ',' && System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ",") e.KeyChar = '.';
                else if (!(
                    ((e.KeyChar >= '0') && (e.KeyChar <= '9'))  || 
                    (e.KeyChar == (char)8) || (e.KeyChar == '-') || (e.KeyChar == '.') || (e.KeyChar == ',') 
                    
                  )) e.Handled = true;
            }
        }

        /// <summary>
        /// Return in the text box runs the same validation as OK.
        /// </summary>
        private void mictxtValor_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (ValidarInput()) this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Focus goes to the first visible input in the order text box, date picker, combo box.
        /// </summary>
        private void gifGInputBox_Activated(object sender, EventArgs e)
        {
            if (this.mictxtValor.Visible) mictxtValor.Focus();
            else if (this.micdtp1.Visible) this.micdtp1.Focus();
            else if (this.miccboOpciones.Visible) this.miccboOpciones.Focus();

            // Reapplied on every activation, so a dialog moved by the user returns to this point
            // each time it is reactivated.
            if (this.mivblnLocationManual)
            {
                this.Location = this.mioLocation;
            }
        }

        private Point mioLocation;

        /// <summary>
        /// Setting any value turns on manual placement; nothing here turns it off again.
        /// </summary>
        public Point ioLocation
        {
            get {
                return this.mioLocation;
            }
            set {
                this.mioLocation = value;
                mivblnLocationManual = true;
            }
        }

        /// <summary>
        /// Empty unless the dictionary constructor filled it; while empty, a list choice yields its
        /// index.
        /// </summary>
        private List<short> mcvnroOpcionesEnum = new List<short>();
        private List<string> mcvstrObsOpciones = null;

        /// <summary>
        /// The label is cleared first, so an option past the end of the observation list, or any
        /// option when no observations were given, shows nothing.
        /// </summary>
        private void miccboOpciones_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.miclblObs.Text = "";
            if (this.mcvstrObsOpciones != null)
            {
                if (this.mcvstrObsOpciones.Count > this.miccboOpciones.SelectedIndex)
                {
                    this.miclblObs.Text = this.mcvstrObsOpciones[this.miccboOpciones.SelectedIndex];
                }
            }
        }

        public object io { get; set; }
    }
}
