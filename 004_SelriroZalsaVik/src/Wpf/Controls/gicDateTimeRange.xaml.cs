/*
 * A WPF control for choosing a date/time range, either from preset radio buttons (today,
 * yesterday, this or last week, month or year) or from two date pickers, each with a time text box
 * and an enable check box. A preset is turned into bounds by FltFecha.DeterminarRangoFecha and
 * written into the pickers. The ivdtmDesde and ivdtmHasta properties read the pickers back, with
 * DateTime.MinValue or DateTime.MaxValue meaning an unchecked bound. Once RecordarFiltroPrevio has
 * set a key, the last preset code or explicit range is saved through StorageHelper under
 * "gicDateTimeRange_" plus that key, and is restored on that call.
 */
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// Lógica de interacción para gicDateTimeRange.xaml
    /// </summary>
    public partial class gicDateTimeRange : UserControl
    {
        short mivnroMinIniDia = 0;
        short mivnroDiaIniSem = 0;
        /// <summary>
        /// Storage key suffix. While it is null, every save step in this control is skipped.
        /// </summary>
        string mivcodFiltroGuardado = null;

        public gicDateTimeRange()
        {
            InitializeComponent();
            // The key is still null here, so this default selection is not stored.
            micoptHoy.IsChecked = true;
        }

        /// <summary>
        /// Sets the key first, because the restore below checks a radio button or sets the
        /// properties, and those paths save again using this key. A one-token value is a preset
        /// code, and an unknown code leaves the current selection unchanged. Any other value is
        /// read as two timestamps.
        /// </summary>
        public void RecordarFiltroPrevio(string vivcod)
        {
            mivcodFiltroGuardado = vivcod;

            string livopt = StorageHelper.Load(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), null);
            if (!string.IsNullOrEmpty(livopt))
            {
                // A value with more than two parts uses only the first two. Text that is not
                // exactly 14 digits in the given format makes ParseExact throw.
                var lvarr = livopt.Split(new char[] { '~' });
                if (lvarr.Length == 1)
                {
                    switch (lvarr[0])
                    {
                        case "da":
                            micoptHoy.IsChecked = true;
                            break;
                        case "dp":
                            micoptAyer.IsChecked = true;
                            break;
                        case "sa":
                            micoptEstaSemana.IsChecked = true;
                            break;
                        case "sp":
                            micoptSemanaPasada.IsChecked = true;
                            break;
                        case "ma":
                            micoptEsteMes.IsChecked = true;
                            break;
                        case "mp":
                            micoptMesPasado.IsChecked = true;
                            break;
                        case "aa":
                            micoptEsteAnio.IsChecked = true;
                            break;
                        case "ap":
                            micoptAnioPasado.IsChecked = true;
                            break;
                    }
                }
                else
                {
                    // Going through the property setters also updates the check boxes. A restored
                    // MinValue or MaxValue unchecks its bound.
                    ivdtmDesde = DateTime.ParseExact(lvarr[0], "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    ivdtmHasta = DateTime.ParseExact(lvarr[1], "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Stores the explicit range as two 14-digit stamps joined by '~', which is the format
        /// RecordarFiltroPrevio parses. An unchecked bound is saved as MinValue or MaxValue.
        /// MaxValue loses its fraction of a second in this format, so the setters use a one-second
        /// tolerance to still read it as open.
        /// </summary>
        private void micchkDesdeHasta_Checked(object sender, RoutedEventArgs e)
        {
            if (mivcodFiltroGuardado != null)
            {
                string livopt = ivdtmDesde.ToString("yyyyMMddHHmmss") + "~" + ivdtmHasta.ToString("yyyyMMddHHmmss");
                StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), livopt);
            }
        }

        /// <summary>
        /// Only stores the day-start minute and week-start day passed in.
        /// </summary>
        public void AsignarInicios(short vivnroMinIniDia, short vivnroDiaIniSem)
        {
            mivnroDiaIniSem = vivnroDiaIniSem;
            mivnroMinIniDia = vivnroMinIniDia;
        }

        /// <summary>
        /// Maps the sender's control name to a preset. A name not listed stays eTipoFltFecha.Nada
        /// and is still passed to DeterminarRangoFecha.
        /// </summary>
        private void micoptRango_Checked(object sender, RoutedEventArgs e)
        {
            eTipoFltFecha lvetp = eTipoFltFecha.Nada;
            switch ((sender as RadioButton).Name)
            {
                case "micoptHoy":
                    lvetp = eTipoFltFecha.Hoy;
                    break;
                case "micoptAyer":
                    lvetp = eTipoFltFecha.Ayer;
                    break;
                case "micoptEstaSemana":
                    lvetp = eTipoFltFecha.EstaSemana;
                    break;
                case "micoptEsteMes":
                    lvetp = eTipoFltFecha.EsteMes;
                    break;
                case "micoptEsteAnio":
                    lvetp = eTipoFltFecha.EsteAnio;
                    break;
                case "micoptSemanaPasada":
                    lvetp = eTipoFltFecha.SemanaPasada;
                    break;
                case "micoptMesPasado":
                    lvetp = eTipoFltFecha.MesPasado;
                    break;
                case "micoptAnioPasado":
                    lvetp = eTipoFltFecha.AnioPasado;
                    break;
            }
            DateTime lvdtmDsd;
            DateTime lvdtmHst;
            FltFecha.DeterminarRangoFecha(lvetp, out lvdtmDsd, out lvdtmHst);
            micdtpDesde.SelectedDate = lvdtmDsd;
            // The start bound is always enabled for a preset, even though the end may be open.
            micchkDesde.IsChecked = true;
            // A MaxValue end means the range is open. The end box is unchecked so ivdtmHasta
            // returns MaxValue, and the picker shows the current time only for display.
            if (lvdtmHst == DateTime.MaxValue)
            {
                micchkHasta.IsChecked = false;
                lvdtmHst = DateTime.Now;
            }
            else
            {
                micchkHasta.IsChecked = true;
            }
            micdtpHasta.SelectedDate = lvdtmHst;
            // Only hours and minutes are written, so the getters rebuild these bounds with seconds
            // set to 0.
            mictxtHoraDesde.Text = lvdtmDsd.ToString("HH:mm");
            mictxtHoraHasta.Text = lvdtmHst.ToString("HH:mm");
            // Saves the two-letter code that RecordarFiltroPrevio's switch maps back to the same
            // radio button.
            switch ((sender as RadioButton).Name)
            {
                case "micoptHoy":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "da");
                    break;
                case "micoptAyer":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "dp");
                    break;
                case "micoptEstaSemana":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "sa");
                    break;
                case "micoptEsteMes":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "ma");
                    break;
                case "micoptEsteAnio":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "aa");
                    break;
                case "micoptSemanaPasada":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "sp");
                    break;
                case "micoptMesPasado":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "mp");
                    break;
                case "micoptAnioPasado":
                    if (mivcodFiltroGuardado != null) StorageHelper.Save(string.Format("gicDateTimeRange_{0}", mivcodFiltroGuardado), "ap");
                    break;
            }
        }

        /// <summary>
        /// Hidden keeps the layout space. The getters still parse the hidden text, so times set
        /// earlier still apply.
        /// </summary>
        public void OcultarHoras()
        {
            mictxtHoraDesde.Visibility = Visibility.Hidden;
            mictxtHoraHasta.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Start of the range, made from the picker's date plus the time typed in mictxtHoraDesde.
        /// </summary>
        public DateTime ivdtmDesde
        {
            // A value within one second of MinValue only unchecks the box, leaving the old date
            // and time text in place.
            set
            {
                if (Math.Abs((value - DateTime.MinValue).TotalSeconds) < 1.0)
                {
                    micchkDesde.IsChecked = false;
                }
                else
                {
                    micchkDesde.IsChecked = true;
                    mictxtHoraDesde.Text = value.ToString("HH:mm");
                    micdtpDesde.SelectedDate = value;
                }
            }
            // Returns MinValue when no date is picked or the box is unchecked. Otherwise the text
            // is split on ':' into hour, minute and optional second. A part that does not parse
            // becomes 0, and each part is clamped to its range. For example, "25:7x" gives hour 23
            // and minute 0.
            get
            {
                int livenHora = 0;
                int livenMin = 0;
                int livenSeg = 0;
                if (micdtpDesde.SelectedDate.HasValue && micchkDesde.IsChecked.Value)
                {
                    livenHora = 0;
                    livenMin = 0;
                    livenSeg = 0;
                    if (!string.IsNullOrEmpty(mictxtHoraDesde.Text))
                    {
                        var livarr = mictxtHoraDesde.Text.Split(new char[] { ':' });
                        if (livarr.Length > 0)
                        {
                            int.TryParse(livarr[0], out livenHora);
                            if (livenHora < 0) livenHora = 0;
                            if (livenHora > 23) livenHora = 23;
                            if (livarr.Length > 1)
                            {
                                int.TryParse(livarr[1], out livenMin);
                                if (livenMin < 0) livenMin = 0;
                                if (livenMin > 59) livenMin = 59;
                                if (livarr.Length > 2)
                                {
                                    int.TryParse(livarr[2], out livenSeg);
                                    if (livenSeg < 0) livenSeg = 0;
                                    if (livenSeg > 59) livenSeg = 59;
                                }
                            }
                        }
                    }
                    // Only the picker's year, month and day are used, so any time it holds is
                    // replaced by the parsed one.
                    var lvdtm = micdtpDesde.SelectedDate.Value;
                    return new DateTime(lvdtm.Year, lvdtm.Month, lvdtm.Day, livenHora, livenMin, livenSeg);
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// End of the range, built the same way from micdtpHasta and mictxtHoraHasta.
        /// </summary>
        public DateTime ivdtmHasta
        {
            set
            {
                // Within one second of MaxValue counts as open, which covers MaxValue after a
                // round trip through the 14-digit storage format.
                if (Math.Abs((value - DateTime.MaxValue).TotalSeconds) < 1.0)
                {
                    micchkHasta.IsChecked = false;
                }
                else
                {
                    micchkHasta.IsChecked = true;
                    mictxtHoraHasta.Text = value.ToString("HH:mm");
                    micdtpHasta.SelectedDate = value;
                }
            }
            // Same parsing and clamping as the start getter, but an unchecked box or a missing
            // date gives MaxValue instead.
            get
            {
                int livenHora = 0;
                int livenMin = 0;
                int livenSeg = 0;
                if (micdtpHasta.SelectedDate.HasValue && micchkHasta.IsChecked.Value)
                {
                    livenHora = 0;
                    livenMin = 0;
                    livenSeg = 0;
                    if (!string.IsNullOrEmpty(mictxtHoraHasta.Text))
                    {
                        var livarr = mictxtHoraHasta.Text.Split(new char[] { ':' });
                        if (livarr.Length > 0)
                        {
                            int.TryParse(livarr[0], out livenHora);
                            if (livenHora < 0) livenHora = 0;
                            if (livenHora > 23) livenHora = 23;
                            if (livarr.Length > 1)
                            {
                                int.TryParse(livarr[1], out livenMin);
                                if (livenMin < 0) livenMin = 0;
                                if (livenMin > 59) livenMin = 59;
                                if (livarr.Length > 2)
                                {
                                    int.TryParse(livarr[2], out livenSeg);
                                    if (livenSeg < 0) livenSeg = 0;
                                    if (livenSeg > 59) livenSeg = 59;
                                }
                            }
                        }
                    }
                    var lvdtm = micdtpHasta.SelectedDate.Value;
                    return new DateTime(lvdtm.Year, lvdtm.Month, lvdtm.Day, livenHora, livenMin, livenSeg);
                }
                else
                {
                    return DateTime.MaxValue;
                }
            }
        }
    }
}
