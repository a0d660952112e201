/*
 * Data source contract for a Pareto chart. It exposes filters, titles and the class-construction
 * options, builds the data groups and class labels through Preparar, and tells the chart what to
 * do after a data-group selection.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IParetoDataMgr {
        /// <summary>
        /// The ref parameters let the implementation replace the caller's list and array outright,
        /// and the caller sees the new instances; a null vivnumAgrup carries no grouping value.
        /// </summary>
        bool Preparar(string vivcodTipoDeConstruccionClases, Nullable<int> vivnumAgrup, ref List<ParetoDataGrup> rcoParetoDataGrups, ref string[] rcvstrClases, ref bool vivblnEsProporcionContraReferencia);
        Selriro.MileVex.UiBr.Flts coFlts { get; }
        Selriro.MileVex.UiBr.FltFecha ioFltFecha { get; }
        string ivstrTitulo { get; }
        string ivstrSubTitulo { get; }
        string ivcodTipoDeConstruccionClase { get; }
        Selriro.MileVex.UiBrDc.TernaInfo[] avstrTipoDeConstruccionClase { get; }
        string[] avcodCriterioDataGrup { get; }
        string ivstrDescripcionInfoBase { get; }
        string ivstrDescripcionInfoRef { get; }
        /// <summary>
        /// The returned value names which chart step, if any, follows selecting a class index
        /// together with its data-group indices.
        /// </summary>
        eTipoAccionRequeridaEnChart DataGrupSeleccionado(int vivnroIdxClase, List<int> vcvnroIdxDataGrup);
    }
}
