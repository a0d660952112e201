/*
 * Turns an array of AccionKIO records into display rows and shows them in the list view
 * miclvwAccionKIOs. The array arrives through the control's DataContext: BoundDataContext is bound
 * to it, and its change callback rebuilds the shared row list. For each record, the action code
 * decides how the title and the extra text are built, using a translator and two enum lookups
 * assigned through the Asignar methods. Those must be set before the DataContext changes if they
 * are to affect the rows. An optional UI hook sees every finished row before the list goes to the
 * view.
 */
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for gicAccionKIO.xaml
    /// </summary>
    public partial class gicAccionKIOs : UserControl
    {
        /// <summary>
        /// Mirrors the DataContext. Its change callback is the only path into the row rebuild.
        /// </summary>
        public static readonly DependencyProperty BoundDataContextProperty =
   DependencyProperty.Register("BoundDataContext", typeof(object), typeof(gicAccionKIOs),
     new PropertyMetadata(null, OnBoundDataContextChanged));

        /// <summary>
        /// The same list instance is reused on every rebuild and is the one given to the list view
        /// as its DataContext.
        /// </summary>
        private List<gifGAccionKIOInfoRow> mcoAccionKIOInfoRows = new List<gifGAccionKIOInfoRow>();
        private IUiGifGAccionKIO mioUI = null;
        private IVLng mioVLng = null;
        private IVSelEnum mioVEnumAccionPropietarias = null;
        private IVSelEnum mioVEnumEstados = null;

        public gicAccionKIOs()
        {
            InitializeComponent();
            // A Binding with no path binds to the DataContext itself, so each new DataContext
            // lands in BoundDataContext and fires OnBoundDataContextChanged.
            this.SetBinding(gicAccionKIOs.BoundDataContextProperty, new Binding());
        }

        /// <summary>
        /// These dependencies are read only while rows are built, so assigning them after the
        /// DataContext is set changes nothing until the next DataContext change.
        /// </summary>
        public void AsignarUi(IUiGifGAccionKIO vioUI)
        {
            mioUI = vioUI;
        }

        public void AsignarVLng(IVLng vioVLng)
        {
            mioVLng = vioVLng;
        }

        public void AsignarVEnumAccionPropietarias(IVSelEnum vioVEnumAccionPropietarias)
        {
            mioVEnumAccionPropietarias = vioVEnumAccionPropietarias;
        }

        public void AsignarVEnumEstados(IVSelEnum vioVEnumEstados)
        {
            mioVEnumEstados = vioVEnumEstados;
        }



        private static void OnBoundDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The bound value must be an AccionKIO array or null; any other type fails this cast.
            AccionKIO[] aoAccionKIOs = (AccionKIO[])e.NewValue;
            (d as gicAccionKIOs).AsignarAccionKIOs(aoAccionKIOs);
        }

        private void AsignarAccionKIOs(AccionKIO[] vaoAccionKIOs)
        {
            // Rows from the previous array are dropped first. A null array returns here, before
            // the view's DataContext is reassigned.
            mcoAccionKIOInfoRows.Clear();
            if (vaoAccionKIOs == null) return;
            foreach (AccionKIO vioAccionKIO in vaoAccionKIOs)
            {
                var vioAccionKIOInfoRow = new gifGAccionKIOInfoRow();
                mcoAccionKIOInfoRows.Add(vioAccionKIOInfoRow);
                // Time and user are copied before the try block, so a row keeps them even when
                // building its title fails.
                vioAccionKIOInfoRow.ivdtm = vioAccionKIO.ivdtm;
                vioAccionKIOInfoRow.ivnomUsua = vioAccionKIO.ivnomUsua;
                try
                {
                    // Codes below 10000 are built-in actions from eAccionSobreObjeto. Higher codes
                    // are looked up as phrases in mioVEnumAccionPropietarias by the raw code.
                    if (vioAccionKIO.ieAccionSobreObjeto < 10000)
                    {
                        string vivstrNomObj = null;
                        // The generic action name is the default title, and the cases below may
                        // replace it.
                        vioAccionKIOInfoRow.ivstrTitulo = VeAccionSobreObjetos.coVeAccionSobreObjetos[(eAccionSobreObjeto)(vioAccionKIO.ieAccionSobreObjeto)].ivnom;
                        switch ((eAccionSobreObjeto)(vioAccionKIO.ieAccionSobreObjeto))
                        {
                            case eAccionSobreObjeto.HijoAgregado:
                            case eAccionSobreObjeto.HijoBorrado:
                                // Without a translator the raw sub-object name is shown instead of
                                // its translation.
                                if (mioVLng!=null)
                                {
                                    vivstrNomObj = mioVLng.ivstrLng(vioAccionKIO.ivnomSubObj);
                                } else
                                {
                                    vivstrNomObj = vioAccionKIO.ivnomSubObj;
                                }
                                if (vioAccionKIO.ieAccionSobreObjeto == (Int32)eAccionSobreObjeto.HijoAgregado)
                                    vioAccionKIOInfoRow.ivstrTitulo = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_HijoAgregado,vivstrNomObj,vioAccionKIO.ivstrIdSubObj);
                                else
                                {
                                    vioAccionKIOInfoRow.ivstrTitulo = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_HijoBorrado, vivstrNomObj, vioAccionKIO.ivstrIdSubObj);
                                    // Only a deletion carries the previous observation text into
                                    // the extra column.
                                    if (!string.IsNullOrEmpty(vioAccionKIO.ivobsPrev))
                                    {
                                        vioAccionKIOInfoRow.ivobsAdicional = vioAccionKIO.ivobsPrev;
                                    }
                                }
                                break;
                            case eAccionSobreObjeto.Creacion:
                            case eAccionSobreObjeto.ObjetoSiendoModificado:
                                vioAccionKIOInfoRow.ivobsAdicional = vioAccionKIO.ivobsInfoAdicional;
                                break;
                            case eAccionSobreObjeto.VersionableEnvioARevision:
                                vioAccionKIOInfoRow.ivobsAdicional = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_Revisor, vioAccionKIO.ivobsInfoAdicional);
                                break;
                            case eAccionSobreObjeto.VersionableEnvioAAprobacion:
                                vioAccionKIOInfoRow.ivobsAdicional = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_Aprobador, vioAccionKIO.ivobsInfoAdicional);
                                break;
                            case eAccionSobreObjeto.CambioDeEstado:
                                // The new state is stored as text in ivobsNew, so "3" selects item
                                // 3 of the states enum. Without the states enum the generic title
                                // stays.
                                if (mioVEnumEstados!=null)
                                {
                                    vioAccionKIOInfoRow.ivstrTitulo = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_CambioDeEstado, mioVEnumEstados.coEnumItems[Convert.ToInt16(vioAccionKIO.ivobsNew)]);
                                }
                                break;
                            case eAccionSobreObjeto.PropiedadModificada:
                                string vivstrNomProp=null;
                                // With no sub-object, the translation key is the object code plus
                                // the property name, so ivcodObj "A" and ivnomProp "B" give "A_B".
                                // With a sub-object, its name takes the place of the object code.
                                if (string.IsNullOrEmpty(vioAccionKIO.ivnomSubObj))
                                {
                                    if (mioVLng!=null)
                                    {
                                        vivstrNomProp = mioVLng.ivstrLng(mioVLng.ivcodObj + "_" + vioAccionKIO.ivnomProp);
                                    } else
                                    {
                                        vivstrNomProp = vioAccionKIO.ivnomProp;
                                    }
                                    vioAccionKIOInfoRow.ivstrTitulo = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_PropModificada, vivstrNomProp);
                                }
                                else
                                {
                                    if (mioVLng != null)
                                    {
                                        vivstrNomProp = mioVLng.ivstrLng(vioAccionKIO.ivnomSubObj + "_" + vioAccionKIO.ivnomProp);
                                        vivstrNomObj = mioVLng.ivstrLng(vioAccionKIO.ivnomSubObj);
                                    }
                                    else
                                    {
                                        vivstrNomProp = vioAccionKIO.ivnomProp;
                                        vivstrNomObj = vioAccionKIO.ivnomSubObj;
                                    }
                                    vioAccionKIOInfoRow.ivstrTitulo = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_PropModificadaEnSubObjeto, vivstrNomProp, vivstrNomObj,vioAccionKIO.ivstrIdSubObj);
                                }
                                // Properties whose names start with ivobs hold long texts: the new
                                // value goes to the row's ivobs and the old one to the extra
                                // column behind the previous-value label. Any other property shows
                                // its old and new values together through PropPrevia.
                                if (vioAccionKIO.ivnomProp.StartsWith("ivobs"))
                                {
                                    vioAccionKIOInfoRow.ivobs = vioAccionKIO.ivobsNew;
                                    if (!string.IsNullOrEmpty(vioAccionKIO.ivobsPrev))
                                    {
                                        vioAccionKIOInfoRow.ivobsAdicional = string.Format("{0}: {1}", GlosarioToolsUi.UiBr_Previo, vioAccionKIO.ivobsPrev);
                                    }
                                }
                                else
                                {
                                    vioAccionKIOInfoRow.ivobsAdicional = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_PropPrevia, vioAccionKIO.ivobsPrev, vioAccionKIO.ivobsNew);
                                }
                                break;
                            case eAccionSobreObjeto.ObjetoTittled:
                                vioAccionKIOInfoRow.ivobsAdicional = vioAccionKIO.ivobsInfoAdicional;
                                break;
                            case eAccionSobreObjeto.ContenidoEfectivoCambiado:
                            case eAccionSobreObjeto.RequisitoEfectivoCambiado:
                                // Shows the previous and new values joined by an arrow, e.g.
                                // "1->2".
                                vioAccionKIOInfoRow.ivobsAdicional = string.Format("{0}->{1}", vioAccionKIO.ivobsPrev, vioAccionKIO.ivobsNew);
                                break;


                        }
                    }
                    else {
                        // If mioVEnumAccionPropietarias was never assigned, this throws and the
                        // catch leaves the title unset.
                        string vivstrFrase = this.mioVEnumAccionPropietarias.coEnumItems[vioAccionKIO.ieAccionSobreObjeto];
                        if (vivstrFrase.Contains("{0}"))
                        {
                            // The string array from Split is passed as the whole argument array,
                            // so "a~b" fills {0} and {1}. With fewer parts than placeholders,
                            // string.Format throws a FormatException, the catch absorbs it and the
                            // title stays unset.
                            vioAccionKIOInfoRow.ivstrTitulo = string.Format(vivstrFrase, vioAccionKIO.ivobsInfoAdicional.Split('~'));
                        }
                        else
                        {
                            vioAccionKIOInfoRow.ivstrTitulo = vivstrFrase;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Runs whether or not the try block threw, and any exception there leaves the row
                // with whatever was set before it. The record's own note is appended to any ivobs
                // set above with a "  -   " separator, so a long-text change and a note both show.
                if (!string.IsNullOrEmpty(vioAccionKIO.ivobs))
                {
                    if (!string.IsNullOrEmpty(vioAccionKIOInfoRow.ivobs))
                    {
                        vioAccionKIOInfoRow.ivobs += "  -   " + vioAccionKIO.ivobs;
                    } else
                    {
                        vioAccionKIOInfoRow.ivobs = vioAccionKIO.ivobs;
                    }
                }
                if (mioUI != null)
                {
                    // This is the last step for each row, so the hook sees the finished row
                    // together with its source record.
                    mioUI.verificarInfoRow(vioAccionKIOInfoRow, vioAccionKIO);
                }
            }
            // Assigning the same list instance again would not count as a change, so clearing to
            // null first makes the list view re-read the rebuilt rows.
            this.miclvwAccionKIOs.DataContext = null;
            this.miclvwAccionKIOs.DataContext = mcoAccionKIOInfoRows;

        }


    }
}
