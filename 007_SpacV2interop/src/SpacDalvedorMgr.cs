/*
 * Exposes inspection data from the Spac business layer to COM clients as flat parallel arrays. The
 * query methods either turn caller filter codes into a report object's filters or, when no report
 * is given, open a filter dialog. They then add grouping levels and value variables, run DbLeer,
 * and walk the resulting level tree one row range at a time into lists. Those lists are copied to
 * the ref outputs only at the end. The lookup methods read records from static caches such as
 * VCaras.Cache or VClies.Cache. Most data methods first require SpacPrincipal.ioSpacPrincipal to
 * be set. Errors are shown in a message box when the process is interactive and rethrown;
 * otherwise they are rethrown as a new exception tagged with the method name.
 */
using Selriro.Cylador.Spac.Br.DV.ginIng;
using Selriro.Cylador.Spac.Br.EV.ginCara;
using Selriro.Cylador.Spac.Br.EV.ginClie;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.EV.ginProd;
using Selriro.Cylador.Spac.Br.EV.ginProt;
using Selriro.Cylador.Spac.Br.EV.ginSeg;
using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.Cylador.Spac.Br.R.ginIng;
using Selriro.Cylador.Spac.ginLst.Ui;
using Selriro.MileVex.BrDc.R;
using Selriro.ZalsaVik;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

namespace SpacV2interop
{
	/// <summary>
	/// COM-visible manager that exposes inspection records through ISpacDalvedorMgr. With
	/// ClassInterfaceType.None, COM callers see only the members declared on that interface.
	/// </summary>
	[Guid("97AAF05C-1AAF-4205-85C5-27BBF59907C5")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SpacDalvedorMgr : ISpacDalvedorMgr
	{
		/// <summary>
		/// Shared SpacMgr instance for this manager object. IsSpacV2Disponible and Login go through
		/// it, while the location property and assembly resolution use SpacMgr's static members.
		/// </summary>
		private SpacMgr mioSpacMgr = new SpacMgr();

		/// <summary>
		/// Has the signature of an AppDomain.AssemblyResolve handler. It emits a trace event
		/// carrying a timestamp and the requested assembly name. It then hands the name, the
		/// current domain and the trace source to SpacMgr.GetAssembly. Whatever that returns
		/// becomes the resolution result, and the runtime treats null as unresolved.
		/// </summary>
		private Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			TraceSource traceSource = new TraceSource("SpacV2Interop", SourceLevels.Error);
			traceSource.TraceEvent(TraceEventType.Information, 0, "{0} DalvedorMgr.AssemblyResolve [{1}] ", new object[]
			{
				DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"),
				args.Name
			});
			return SpacMgr.GetAssembly(args.Name, AppDomain.CurrentDomain, traceSource);
		}

		/// <summary>
		/// Read straight from the SpacMgr instance on each access; nothing is cached in this class.
		/// </summary>
		public bool IsSpacV2Disponible
		{
			get
			{
				return this.mioSpacMgr.IsSpacV2Disponible;
			}
		}

		/// <summary>
		/// Reads inspections through the interactive filter dialog. Passing a null RDalvedorCara to the
		/// shared GetEnsas is what makes the dialog appear. The protocol codes are collected into a
		/// local array and never returned to the caller.
		/// </summary>
		public bool GetEnsas(ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string rivnomId, ref string[] ravnomValorIds, ref string[] ravcodUsuas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref short[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs)
		{
			string[] lavcodProts = null;
			// A null report and a null identifier code send the shared reader down the dialog
			// path. If the user cancels, it returns false and the ref arrays keep the values the
			// caller passed in.
			return this.GetEnsas(null, null, ref ravcodProds, ref ravcodEtaps, ref ravcodFuens, ref ravnumEnsas, ref ravtmsEnsas, ref rivnomId, ref ravnomValorIds, ref ravcodUsuas, ref ravcodCaras, ref ravbitTipos, ref ravnroObss, ref ravvalXms, ref ravvalRSs, ref lavcodProts);
		}

		/// <summary>
		/// Filter-driven GetEnsas without protocol output. vavcodFlts and vavstrFlts are parallel,
		/// so code i pairs with value i. vavstrFlts must be at least as long as the used part of
		/// vavcodFlts, or the indexing below throws.
		/// </summary>
		public bool GetEnsasDeFiltros(ref string[] vavcodFlts, ref string[] vavstrFlts, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string rivnomId, ref string[] ravnomValorIds, ref string[] ravcodUsuas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref short[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs)
		{
			bool result;
			try
			{
				RDalvedorCara rDalvedorCara = new RDalvedorCara();
				DateTime ldtmDesde = DateTime.MinValue;
				DateTime ldtmHasta = DateTime.MaxValue;
				string ivcodId = null;
				string lnomValorIdDesde = null;
				string lnomValorIdHasta = null;
				// The loop ends at the array end or at the first null code, whichever comes first,
				// and entries after a null code are ignored. Codes are trimmed before matching,
				// but values are used exactly as given.
				for (int i = 0; i < vavcodFlts.Length; i++)
				{
					string lcodFlt = vavcodFlts[i];
					string lstrFlt = vavstrFlts[i];
					if (lcodFlt == null)
					{
						break;
					}
					string lcodFltRecortado = lcodFlt.Trim();
					if (lcodFltRecortado != null)
					{
						if (lcodFltRecortado == "ivdtmDalvedor.Desde")
						{
							// Date bounds must be 14 digits in yyyyMMddHHmmss form, parsed with
							// the invariant culture. Any other text, including surrounding blanks,
							// makes ParseExact throw a FormatException, which lands in the catch
							// below. When a code repeats, the later value wins.
							ldtmDesde = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
						}
						else if (lcodFltRecortado == "ivdtmDalvedor.Hasta")
						{
							ldtmHasta = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
						}
						else if (lcodFltRecortado == "ivcodId")
						{
							// The identifier code and its value range are only stored here. The
							// range filter is built after the loop, once it is known whether an
							// identifier was given, so the order in which the codes arrive does
							// not matter.
							ivcodId = lstrFlt;
						}
						else if (lcodFltRecortado == "ivnomValorId.Desde")
						{
							lnomValorIdDesde = lstrFlt;
						}
						else if (lcodFltRecortado == "ivnomValorId.Hasta")
						{
							lnomValorIdHasta = lstrFlt;
						}
						else if (lcodFltRecortado == "ivcodProd")
						{
							// Product, stage and protocol codes map directly to the
							// Dalvedor-prefixed filters of the report. A repeated code calls
							// AsignarFltDirecto again with the later value.
							rDalvedorCara.coFlts.AsignarFltDirecto("Dalvedor.ivcodProd", lstrFlt);
						}
						else if (lcodFltRecortado == "ivcodEtap")
						{
							rDalvedorCara.coFlts.AsignarFltDirecto("Dalvedor.ivcodEtap", lstrFlt);
						}
						else if (lcodFltRecortado == "ivcodProt")
						{
							rDalvedorCara.coFlts.AsignarFltDirecto("Dalvedor.ivcodProt", lstrFlt);
						}
						else if (!(lcodFltRecortado == ""))
						{
							throw new ApplicationException(string.Format(Resource1.SpacDalvedorMgr_ErrorFiltroDesconocido, lcodFlt));
						}
					}
				}
				// At least one date bound is required. With only Desde given, Hasta stays at
				// DateTime.MaxValue and the range is open-ended upward; with only Hasta given,
				// Desde stays at DateTime.MinValue.
				if (ldtmDesde == DateTime.MinValue && ldtmHasta == DateTime.MaxValue)
				{
					throw new ApplicationException(Resource1.SpacDalvedorMgr_ErrorFiltroFechasObligatorio);
				}
				// The date filter is cast straight to FltFecha, and both bounds are written even
				// when one of them still holds its open default.
				FltFecha fltFecha = (FltFecha)rDalvedorCara.coFlts["Dalvedor.ivdtmDalvedor"];
				fltFecha.ivdtmDesde = ldtmDesde;
				fltFecha.ivdtmHasta = ldtmHasta;
				if (ivcodId != null)
				{
					rDalvedorCara.coFlts.AsignarFltDirecto("DalvedorId.ivcodId", ivcodId);
					// The value range is stored as a numeric range, with Desde added first and
					// Hasta second. A bound that was not given is added as null.
					if (lnomValorIdDesde != null || lnomValorIdHasta != null)
					{
						FltTexto fltTexto = rDalvedorCara.coFlts["DalvedorId.ivnomValorId"] as FltTexto;
						fltTexto.ieTipoFltTexto = eTipoFltTexto.RangoNumerico;
						fltTexto.AddStr(lnomValorIdDesde);
						fltTexto.AddStr(lnomValorIdHasta);
					}
				}
				else if (lnomValorIdDesde != null || lnomValorIdHasta != null)
				{
					// A value range without an identifier code is rejected, because the range is
					// only applied under a DalvedorId.ivcodId filter.
					throw new ApplicationException(Resource1.SpacDalvedorMgr_ErrorFiltroIdDesdeHastaRequiereCodId);
				}
				// Protocol codes are collected by the shared reader but dropped here.
				// GetEnsasDeFiltros2 is the variant that returns them.
				string[] lavcodProts = null;
				// ivcodId is passed as well, so the shared reader can look up the identifier and
				// fill the identifier value of each row.
				result = this.GetEnsas(rDalvedorCara, ivcodId, ref ravcodProds, ref ravcodEtaps, ref ravcodFuens, ref ravnumEnsas, ref ravtmsEnsas, ref rivnomId, ref ravnomValorIds, ref ravcodUsuas, ref ravcodCaras, ref ravbitTipos, ref ravnroObss, ref ravvalXms, ref ravvalRSs, ref lavcodProts);
			}
			catch (Exception ex)
			{
				// In an interactive session the full exception text is shown and the original
				// exception is rethrown with its stack. Otherwise a new Exception is thrown whose
				// message is the tag plus ex.ToString(), with no inner exception set. An error
				// raised inside the shared GetEnsas reaches this point already wrapped with that
				// method's tag.
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorDeFiltros " + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Parses and validates filters exactly as GetEnsasDeFiltros does, code for code. The only
		/// difference is that ravcodProts goes to the shared reader, so each row's protocol code is
		/// returned. Any change to the filter rules has to be made in both methods.
		/// </summary>
		public bool GetEnsasDeFiltros2(ref string[] vavcodFlts, ref string[] vavstrFlts, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string rivnomId, ref string[] ravnomValorIds, ref string[] ravcodUsuas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref short[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs, ref string[] ravcodProts)
		{
			bool result;
			try
			{
				RDalvedorCara rDalvedorCara = new RDalvedorCara();
				DateTime ldtmDesde = DateTime.MinValue;
				DateTime ldtmHasta = DateTime.MaxValue;
				string ivcodId = null;
				string lnomValorIdDesde = null;
				string lnomValorIdHasta = null;
				// Same parallel-array walk as GetEnsasDeFiltros: it stops at the first null code
				// and pairs each code with the value at the same index.
				for (int i = 0; i < vavcodFlts.Length; i++)
				{
					string lcodFlt = vavcodFlts[i];
					string lstrFlt = vavstrFlts[i];
					if (lcodFlt == null)
					{
						break;
					}
					string lcodFltRecortado = lcodFlt.Trim();
					if (lcodFltRecortado != null)
					{
						if (lcodFltRecortado == "ivdtmDalvedor.Desde")
						{
							ldtmDesde = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
						}
						else if (lcodFltRecortado == "ivdtmDalvedor.Hasta")
						{
							ldtmHasta = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
						}
						else if (lcodFltRecortado == "ivcodId")
						{
							ivcodId = lstrFlt;
						}
						else if (lcodFltRecortado == "ivnomValorId.Desde")
						{
							lnomValorIdDesde = lstrFlt;
						}
						else if (lcodFltRecortado == "ivnomValorId.Hasta")
						{
							lnomValorIdHasta = lstrFlt;
						}
						else if (lcodFltRecortado == "ivcodProd")
						{
							rDalvedorCara.coFlts.AsignarFltDirecto("Dalvedor.ivcodProd", lstrFlt);
						}
						else if (lcodFltRecortado == "ivcodEtap")
						{
							rDalvedorCara.coFlts.AsignarFltDirecto("Dalvedor.ivcodEtap", lstrFlt);
						}
						else if (lcodFltRecortado == "ivcodProt")
						{
							rDalvedorCara.coFlts.AsignarFltDirecto("Dalvedor.ivcodProt", lstrFlt);
						}
						else if (!(lcodFltRecortado == ""))
						{
							throw new ApplicationException(string.Format(Resource1.SpacDalvedorMgr_ErrorFiltroDesconocido, lcodFlt));
						}
					}
				}
				if (ldtmDesde == DateTime.MinValue && ldtmHasta == DateTime.MaxValue)
				{
					throw new ApplicationException(Resource1.SpacDalvedorMgr_ErrorFiltroFechasObligatorio);
				}
				FltFecha fltFecha = (FltFecha)rDalvedorCara.coFlts["Dalvedor.ivdtmDalvedor"];
				fltFecha.ivdtmDesde = ldtmDesde;
				fltFecha.ivdtmHasta = ldtmHasta;
				if (ivcodId != null)
				{
					rDalvedorCara.coFlts.AsignarFltDirecto("DalvedorId.ivcodId", ivcodId);
					if (lnomValorIdDesde != null || lnomValorIdHasta != null)
					{
						FltTexto fltTexto = rDalvedorCara.coFlts["DalvedorId.ivnomValorId"] as FltTexto;
						fltTexto.ieTipoFltTexto = eTipoFltTexto.RangoNumerico;
						fltTexto.AddStr(lnomValorIdDesde);
						fltTexto.AddStr(lnomValorIdHasta);
					}
				}
				else if (lnomValorIdDesde != null || lnomValorIdHasta != null)
				{
					throw new ApplicationException(Resource1.SpacDalvedorMgr_ErrorFiltroIdDesdeHastaRequiereCodId);
				}
				// The caller's protocol array is replaced only when the shared reader completes
				// the walk.
				result = this.GetEnsas(rDalvedorCara, ivcodId, ref ravcodProds, ref ravcodEtaps, ref ravcodFuens, ref ravnumEnsas, ref ravtmsEnsas, ref rivnomId, ref ravnomValorIds, ref ravcodUsuas, ref ravcodCaras, ref ravbitTipos, ref ravnroObss, ref ravvalXms, ref ravvalRSs, ref ravcodProts);
			}
			catch (Exception ex)
			{
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorDeFiltros " + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Shared reader for inspection results. A null vioRDalvedorCara means the filter dialog and
		/// the optional identifier picker decide the query. On success, all output arrays describe
		/// the same rows, index by index.
		/// </summary>
		private bool GetEnsas(RDalvedorCara vioRDalvedorCara, string vivcodId, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string rivnomId, ref string[] ravnomValorIds, ref string[] ravcodUsuas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref short[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs, ref string[] ravcodProts)
		{
			// This check runs outside the try, so a missing principal surfaces as a plain
			// exception from here. The filter entry points still route it through their own catch;
			// the dialog entry point does not.
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			// Rows are gathered in lists and copied to the ref arrays only after the whole tree is
			// walked. On a false return or an exception, the caller's arrays are therefore left as
			// passed in.
			List<string> lcvcodProds = new List<string>();
			List<string> lcvcodEtaps = new List<string>();
			List<string> lcvcodFuens = new List<string>();
			List<string> lcvcodProts = new List<string>();
			List<int> lcvnumEnsas = new List<int>();
			List<string> lcvtmsEnsas = new List<string>();
			List<string> lcvnomValorIds = new List<string>();
			List<string> lcvcodUsuas = new List<string>();
			List<string> lcvcodCaras = new List<string>();
			List<string> lcvbitTipos = new List<string>();
			List<short> lcvnroObss = new List<short>();
			List<double> lcvvalXms = new List<double>();
			List<double> lcvvalRSs = new List<double>();
			DcNivel dcNivel = null;
			VId vId = null;
			VDalvedorIds vDalvedorIds = null;
			RDalvedorCara rDalvedorCara = null;
			bool result;
			try
			{
				if (vioRDalvedorCara == null)
				{
					// On the dialog path, FiltrarConDialogo creates the report and may set the
					// identifier and its name. A cancel ends the call with false before any query
					// runs.
					if (!FiltrarConDialogo(ref rDalvedorCara, ref vId, ref rivnomId)) return false;
				}
				else
				{
					rDalvedorCara = vioRDalvedorCara;
					if (vivcodId != null)
					{
						// The identifier comes from the VIds cache. If the code is unknown, vId
						// stays null and every row's identifier value is null, just as if no code
						// had been given.
						vId = VIds.Cache.GetVId(vivcodId, 0);
					}
				}
				if (vId != null)
				{
					// A second reader over identifier values, filtered to the chosen identifier.
					// Inside the loop it is narrowed further by inspection number for each
					// timestamp group.
					vDalvedorIds = new VDalvedorIds();
					vDalvedorIds.coFlts.AsignarFltDirecto("ivcodId", vId.ivcodId);
				}
				// The four grouping levels are Prod, Etap, Fuen and dtmDalvedor, in that order. The
				// four nested loops below rely on this exact depth and order, with the fourth
				// level's code becoming the timestamp output.
				List<DcNivel> coDcNiveles = rDalvedorCara.coDcNiveles;
				// Levels are appended to the report's existing list. With the fresh reports that
				// the callers here pass, these four are its only levels.
				dcNivel = new DcNivel("Dalvedor.ivcodProd");
				coDcNiveles.Add(dcNivel);
				dcNivel = new DcNivel("Dalvedor.ivcodEtap");
				coDcNiveles.Add(dcNivel);
				dcNivel = new DcNivel("Dalvedor.ivcodFuen");
				coDcNiveles.Add(dcNivel);
				dcNivel = new DcNivel("Dalvedor.ivdtmDalvedor");
				coDcNiveles.Add(dcNivel);
				DcVariable dcVariable = null;
				// The order of these variables fixes the indices in avstr and avval. Strings come
				// back as avstr 0 = cara, 1 = usua, 2 = prot. Numbers come back as avval 0 =
				// nroObs, 1 = tipoCara, 2 = numDalvedor, 3 = XM, 4 = RS. Reordering or inserting a
				// variable shifts every array read below.
				List<DcVariable> coDcVariables = rDalvedorCara.coDcVariables;
				dcVariable = new DcVariable("ivcodCara", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivnroObs", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ieTipoCara", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivnumDalvedor", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("Dalvedor.ivcodUsua", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivvalXM", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivvalRS", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("Dalvedor.ivcodProt", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				// DbLeer runs the query with the filters, levels and variables set above. A null
				// ioRInfoKO afterwards counts as no result, and the method returns false.
				rDalvedorCara.DbLeer();
				if (rDalvedorCara.ioRInfoKO == null) return false;
				string lnomValorId = null;
				RInfoKO ioRInfoKO = rDalvedorCara.ioRInfoKO;
				int livnumColStr = 0;
				int livnumColVal = 0;
				// livnumColStr indexes the string columns and livnumColVal the numeric columns. Each is advanced in
				// the same order the variables were added above.
				string[] lavcodCaras = ioRInfoKO.avstr[livnumColStr++];
				double[] lavnroObss = ioRInfoKO.avval[livnumColVal++];
				double[] lavnumTiposCara = ioRInfoKO.avval[livnumColVal++];
				double[] lavnumEnsas = ioRInfoKO.avval[livnumColVal++];
				string[] lavcodUsuas = ioRInfoKO.avstr[livnumColStr++];
				double[] lavvalXms = ioRInfoKO.avval[livnumColVal++];
				double[] lavvalRSs = ioRInfoKO.avval[livnumColVal++];
				string[] lavcodProts = ioRInfoKO.avstr[livnumColStr++];
				// Each NivelKO carries its code, its child levels and a row range from ivnumFila
				// up to ivnumFila + ivnumFilas - 1 in the column arrays. Only the innermost
				// timestamp level's range is used to read rows; the outer levels contribute their
				// codes to every row beneath them.
				foreach (NivelKO loNivelProd in rDalvedorCara.ioRInfoKO.aoNivelKOs)
				{
					// The explicit enumerators sit in using blocks, so each one is disposed even
					// if a row conversion throws partway through.
					using (IEnumerator<NivelKO> loEnumEtaps = ((IEnumerable<NivelKO>)loNivelProd.aoNivelKOs).GetEnumerator())
					{
						while (loEnumEtaps.MoveNext())
						{
							NivelKO loNivelEtap = loEnumEtaps.Current;
							using (IEnumerator<NivelKO> loEnumFuens = ((IEnumerable<NivelKO>)loNivelEtap.aoNivelKOs).GetEnumerator())
							{
								while (loEnumFuens.MoveNext())
								{
									NivelKO loNivelFuen = loEnumFuens.Current;
									using (IEnumerator<NivelKO> loEnumTms = ((IEnumerable<NivelKO>)loNivelFuen.aoNivelKOs).GetEnumerator())
									{
										while (loEnumTms.MoveNext())
										{
											NivelKO loNivelTms = loEnumTms.Current;
											// The identifier value is looked up once per timestamp
											// group, using the inspection number of the group's
											// first row, and then reused for every row of that
											// group. Without an identifier, lnomValorId stays null for
											// every row.
											if (vId != null)
											{
												// Each timestamp group reassigns the
												// inspection-number filter and runs DbLeer again,
												// which costs one extra read per group.
												// Convert.ToInt32 rounds the double column value to
												// the nearest integer, with halves going to even.
												vDalvedorIds.coFlts.AsignarFltDirecto("ivnumDalvedor", Convert.ToInt32(lavnumEnsas[loNivelTms.ivnumFila]));
												vDalvedorIds.DbLeer();
												if (vDalvedorIds.Count > 0)
												{
													// The stored value is turned into display text
													// according to the identifier's type. Only the first
													// matching record is used, and no match gives an
													// empty string instead of null.
													lnomValorId = AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(vId.ieTipoId, vDalvedorIds[0].ivnomValorId);
												}
												else
												{
													lnomValorId = "";
												}
											}
											// For example, a timestamp group with ivnumFila 5 and
											// ivnumFilas 3 emits rows 5, 6 and 7. Each of those
											// rows repeats the product, stage, source and
											// timestamp codes of its ancestor groups.
											for (int i = loNivelTms.ivnumFila; i < loNivelTms.ivnumFila + loNivelTms.ivnumFilas; i++)
											{
												lcvcodProds.Add(loNivelProd.ivcod);
												lcvcodEtaps.Add(loNivelEtap.ivcod);
												lcvcodFuens.Add(loNivelFuen.ivcod);
												// The timestamp output is the fourth level's group
												// code as the reporting layer produces it; it is not
												// read from a date column.
												lcvtmsEnsas.Add(loNivelTms.ivcod);
												// The characteristic type comes back as a double, is
												// narrowed to short and is then mapped to a letter:
												// 10 gives V, 20 gives A and 30 gives C.
												short lnroTipoCara = Convert.ToInt16(lavnumTiposCara[i]);
												if (lnroTipoCara != 10)
												{
													if (lnroTipoCara != 20)
													{
														if (lnroTipoCara == 30)
														{
															lcvbitTipos.Add("C");
														}
													}
													else
													{
														lcvbitTipos.Add("A");
													}
												}
												else
												{
													lcvbitTipos.Add("V");
												}
												// Observation counts are narrowed to short and
												// inspection numbers to int, both with rounding. A
												// value outside those ranges makes Convert throw an
												// OverflowException, which goes to the catch.
												lcvnroObss.Add(Convert.ToInt16(lavnroObss[i]));
												lcvnumEnsas.Add(Convert.ToInt32(lavnumEnsas[i]));
												lcvnomValorIds.Add(lnomValorId);
												lcvcodUsuas.Add(lavcodUsuas[i]);
												lcvcodCaras.Add(lavcodCaras[i]);
												lcvvalXms.Add(lavvalXms[i]);
												lcvvalRSs.Add(lavvalRSs[i]);
												lcvcodProts.Add(lavcodProts[i]);
											}
										}
									}
								}
							}
						}
					}
				}
				// The caller's arrays are replaced only here, all together, after a complete walk.
				ravcodCaras = lcvcodCaras.ToArray();
				ravcodEtaps = lcvcodEtaps.ToArray();
				ravcodFuens = lcvcodFuens.ToArray();
				ravcodProds = lcvcodProds.ToArray();
				ravcodProts = lcvcodProts.ToArray();
				ravcodUsuas = lcvcodUsuas.ToArray();
				ravnomValorIds = lcvnomValorIds.ToArray();
				ravnumEnsas = lcvnumEnsas.ToArray();
				ravvalRSs = lcvvalRSs.ToArray();
				ravvalXms = lcvvalXms.ToArray();
				ravtmsEnsas = lcvtmsEnsas.ToArray();
				ravbitTipos = lcvbitTipos.ToArray();
				ravnroObss = lcvnroObss.ToArray();
				result = true;
			}
			catch (Exception ex)
			{
				// Same error policy as the filter entry points, tagged GetEnsas.
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetEnsas " + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Filter dialog (WPF) of GetEnsas, in its own method so that the filter-code path also runs where
		/// WPF does not load. False when the user cancels.
		/// </summary>
		private bool FiltrarConDialogo(ref RDalvedorCara rDalvedorCara, ref VId vId, ref string rivnomId)
		{
			bool result;
			// The WPF dialog's return value is not consulted. A dialog closed without filters is
			// detected through coFlts being null instead.
			gifFiltroDalvedor gifFiltroDalvedor = new gifFiltroDalvedor();
			gifFiltroDalvedor.ShowDialog();
			if (gifFiltroDalvedor.coFlts == null)
			{
				result = false;
				return result;
			}
			// The identifier question is asked only in an interactive session. Otherwise the query
			// runs without an identifier and rivnomId is left unchanged.
			if (Environment.UserInteractive && System.Windows.MessageBox.Show(Resource1.SpacDalvedorMgr_IncorporarId, "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				// The picker lists identifiers from a fresh VIds collection. It is a Windows Forms
				// dialog, so its result is compared with DialogResult.Cancel.
				gifGSel2 gifGSel = new gifGSel2(new VIds());
				if (gifGSel.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				{
					result = false;
					return result;
				}
				if (gifGSel.ioVSelItem == null) return false;
				// rivnomId receives the selected identifier's name, which the public GetEnsas
				// hands back to its caller even though the rows carry only values.
				vId = (gifGSel.ioVSelItem as VId);
				rivnomId = vId.ivnomId;
			}
			// The report is created only after both dialogs succeed. The filter dialog then copies
			// its filters into it for the RDalvedorCara object type.
			rDalvedorCara = new RDalvedorCara();
			gifFiltroDalvedor.llenarFiltros(rDalvedorCara.coFlts, eTipoObjetoR.RDalvedorCara);
			return true;
		}

		/// <summary>
		/// Reads characteristic results for a list of inspection numbers, grouped by characteristic
		/// code. Each output row pairs a characteristic code with one inspection's values. Rows
		/// follow the characteristic groups, not the order of vavnumEnsas.
		/// </summary>
		public bool GetDalvedorCarasDeNumEnsas(double[] vavnumEnsas, ref int[] ravnumEnsas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref short[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			List<string> lcvcodCaras = new List<string>();
			List<int> lcvnumEnsas = new List<int>();
			List<string> lcvbitTipos = new List<string>();
			List<short> lcvnroObss = new List<short>();
			List<double> lcvvalXms = new List<double>();
			List<double> lcvvalRSs = new List<double>();
			DcNivel dcNivel = null;
			RDalvedorCara rDalvedorCara = null;
			bool result;
			try
			{
				rDalvedorCara = new RDalvedorCara();
				FltNumero fltNumero = (FltNumero)rDalvedorCara.coFlts["ivnumDalvedor"];
				fltNumero.ieTipoFltNumero = eTipoFltNumero.Lista;
				// The caller's array becomes the list of numbers for a list-type filter on
				// ivnumDalvedor.
				fltNumero.avval = vavnumEnsas;
				List<DcNivel> coDcNiveles = rDalvedorCara.coDcNiveles;
				dcNivel = new DcNivel("ivcodCara");
				coDcNiveles.Add(dcNivel);
				DcVariable dcVariable = null;
				// Variable order gives avval 0 = nroObs, 1 = tipoCara, 2 = numDalvedor, 3 = XM, 4 =
				// RS. The reads below depend on it.
				List<DcVariable> coDcVariables = rDalvedorCara.coDcVariables;
				dcVariable = new DcVariable("ivnroObs", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ieTipoCara", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivnumDalvedor", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivvalXM", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivvalRS", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				rDalvedorCara.DbLeer();
				// As in GetEnsas, a read without result returns false, and the ref arrays keep
				// their incoming values.
				if (rDalvedorCara.ioRInfoKO == null) return false;
				RInfoKO ioRInfoKO = rDalvedorCara.ioRInfoKO;
				int livnumColVal = 0;
				double[] lavnroObss = ioRInfoKO.avval[livnumColVal++];
				double[] lavnumTiposCara = ioRInfoKO.avval[livnumColVal++];
				double[] lavnumEnsas = ioRInfoKO.avval[livnumColVal++];
				double[] lavvalXms = ioRInfoKO.avval[livnumColVal++];
				double[] lavvalRSs = ioRInfoKO.avval[livnumColVal++];
				// There is only one level, so each group's range is read directly. The
				// characteristic code comes from the group itself, since no string column is
				// requested.
				foreach (NivelKO nivelKO in rDalvedorCara.ioRInfoKO.aoNivelKOs)
				{
					for (int i = nivelKO.ivnumFila; i < nivelKO.ivnumFila + nivelKO.ivnumFilas; i++)
					{
						lcvcodCaras.Add(nivelKO.ivcod);
						// Same type-to-letter mapping as GetEnsas: 10 to V, 20 to A, 30 to C.
						short lnroTipoCara = Convert.ToInt16(lavnumTiposCara[i]);
						if (lnroTipoCara != 10)
						{
							if (lnroTipoCara != 20)
							{
								if (lnroTipoCara == 30)
								{
									lcvbitTipos.Add("C");
								}
							}
							else
							{
								lcvbitTipos.Add("A");
							}
						}
						else
						{
							lcvbitTipos.Add("V");
						}
						lcvnroObss.Add(Convert.ToInt16(lavnroObss[i]));
						lcvnumEnsas.Add(Convert.ToInt32(lavnumEnsas[i]));
						lcvvalXms.Add(lavvalXms[i]);
						lcvvalRSs.Add(lavvalRSs[i]);
					}
				}
				ravcodCaras = lcvcodCaras.ToArray();
				ravnumEnsas = lcvnumEnsas.ToArray();
				ravvalRSs = lcvvalRSs.ToArray();
				ravvalXms = lcvvalXms.ToArray();
				ravbitTipos = lcvbitTipos.ToArray();
				ravnroObss = lcvnroObss.ToArray();
				result = true;
			}
			catch (Exception ex)
			{
				// Same error policy as the other readers, tagged GetDalvedorCaraDeNumEnsas.
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorCaraDeNumEnsas " + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Header query built on RDalvedor. Any code other than the two date bounds is passed unchanged
		/// as a filter name, so the caller's codes must match RDalvedor filter names exactly.
		/// </summary>
		public bool GetDalvedorCabsDeFiltrosWithRDalvedor(ref string[] vavcodFlts, ref string[] vavstrFlts, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref string[] ravcodClies, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string[] ravcodUsuas)
		{
			bool result;
			try
			{
				RDalvedor rDalvedor = new RDalvedor();
				DateTime ldtmDesde = DateTime.MinValue;
				DateTime ldtmHasta = DateTime.MaxValue;
				// Unlike GetEnsasDeFiltros, no code is rejected here and the date range is
				// optional. The trimmed code is used only to recognise the two date bounds; every
				// other code reaches AsignarFltDirecto untrimmed, as the filter name, with its
				// value.
				for (int i = 0; i < vavcodFlts.Length; i++)
				{
					string lcodFlt = vavcodFlts[i];
					string lstrFlt = vavstrFlts[i];
					if (lcodFlt == null)
					{
						break;
					}
					string lcodFltRecortado = lcodFlt.Trim();
					if (lcodFltRecortado == "ivdtmDalvedor.Desde")
					{
						ldtmDesde = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
					}
					else if (lcodFltRecortado == "ivdtmDalvedor.Hasta")
					{
						ldtmHasta = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
					}
					else
					{
						rDalvedor.coFlts.AsignarFltDirecto(lcodFlt, lstrFlt);
					}
				}
				// The date filter is touched only when at least one bound was given. With a single
				// bound, the other keeps its open default.
				if (ldtmDesde != DateTime.MinValue || ldtmHasta != DateTime.MaxValue)
				{
                    FltFecha fltFecha = (FltFecha)rDalvedor.coFlts["ivdtmDalvedor"];
                    fltFecha.ivdtmDesde = ldtmDesde;
                    fltFecha.ivdtmHasta = ldtmHasta;
                }
				// A non-null report is passed, so the shared header reader skips its dialog on
				// this path.
				result = this.GetDalvedorCabs(rDalvedor, ref ravcodProds, ref ravcodEtaps, ref ravcodFuens, ref ravcodClies, ref ravnumEnsas, ref ravtmsEnsas, ref ravcodUsuas);
			}
			catch (Exception ex)
			{
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("getDalvedorCabsdeFiltrosWithRDalvedor " + ex.ToString());
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Header query through the VEnsas record list rather than a grouped report. Filter
		/// handling matches GetDalvedorCabsDeFiltrosWithRDalvedor, except that the codes name
		/// VEnsas filters. Unlike the report-based readers, it makes no SpacPrincipal check.
		/// </summary>
		public bool GetDalvedorCabsDeFiltros(ref string[] vavcodFlts, ref string[] vavstrFlts, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref string[] ravcodClies, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string[] ravcodUsuas)
		{
			bool result;
			try
			{
				VEnsas vEnsas = new VEnsas();
				DateTime ldtmDesde = DateTime.MinValue;
				DateTime ldtmHasta = DateTime.MaxValue;
				for (int i = 0; i < vavcodFlts.Length; i++)
				{
					string lcodFlt = vavcodFlts[i];
					string lstrFlt = vavstrFlts[i];
					if (lcodFlt == null)
					{
						break;
					}
					string lcodFltRecortado = lcodFlt.Trim();
					if (lcodFltRecortado == "ivdtmDalvedor.Desde")
					{
						ldtmDesde = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
					}
					else if (lcodFltRecortado == "ivdtmDalvedor.Hasta")
					{
						ldtmHasta = DateTime.ParseExact(lstrFlt, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
					}
					else
					{
						vEnsas.coFlts.AsignarFltDirecto(lcodFlt, lstrFlt);
					}
				}
				if (ldtmDesde != DateTime.MinValue || ldtmHasta != DateTime.MaxValue)
				{
                    FltFecha fltFecha = (FltFecha)vEnsas.coFlts["ivdtmDalvedor"];
                    fltFecha.ivdtmDesde = ldtmDesde;
                    fltFecha.ivdtmHasta = ldtmHasta;
                }
				List<string> lcvcodProds = new List<string>();
				List<string> lcvcodEtaps = new List<string>();
				List<string> lcvcodFuens = new List<string>();
				List<string> lcvcodClies = new List<string>();
				List<int> lcvnumEnsas = new List<int>();
				List<string> lcvtmsEnsas = new List<string>();
				List<string> lcvcodUsuas = new List<string>();
				// Each VDalvedor record yields one row, in the list's enumeration order. Its
				// timestamp is formatted as yyyyMMddHHmmss, the same form the date filters accept.
				vEnsas.DbLeer();
				using (IEnumerator<VDalvedor> loEnumVDalvedors = vEnsas.GetEnumerator())
				{
					while (loEnumVDalvedors.MoveNext())
					{
						VDalvedor loVDalvedor = loEnumVDalvedors.Current;
						lcvcodProds.Add(loVDalvedor.ivcodProd);
						lcvcodEtaps.Add(loVDalvedor.ivcodEtap);
						lcvcodFuens.Add(loVDalvedor.ivcodFuen);
						lcvcodClies.Add(loVDalvedor.ivcodClie);
						lcvnumEnsas.Add(loVDalvedor.ivnumDalvedor);
						lcvtmsEnsas.Add(loVDalvedor.ivdtmDalvedor.ToString("yyyyMMddHHmmss"));
						lcvcodUsuas.Add(loVDalvedor.ivcodUsua);
					}
				}
				ravcodProds = lcvcodProds.ToArray();
				ravcodEtaps = lcvcodEtaps.ToArray();
				ravcodFuens = lcvcodFuens.ToArray();
				ravcodClies = lcvcodClies.ToArray();
				ravnumEnsas = lcvnumEnsas.ToArray();
				ravtmsEnsas = lcvtmsEnsas.ToArray();
				ravcodUsuas = lcvcodUsuas.ToArray();
				// Unlike the report readers, an empty result returns false, although the ref
				// arrays have already been replaced with empty arrays.
				result = (vEnsas.Count > 0);
			}
			catch (Exception ex)
			{
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorCabsdeFlts " + ex.ToString());
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Shared header reader. A null vioRDalvedor opens the filter dialog, and a dialog result other
		/// than true returns false. Levels are Prod, Etap and Fuen, matching the three nested
		/// loops.
		/// </summary>
		private bool GetDalvedorCabs(RDalvedor vioRDalvedor, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref string[] ravcodClies, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string[] ravcodUsuas)
		{
			// Same principal check as the other readers. It sits outside the try, but the filter
			// entry point above catches it.
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			List<string> lcvcodProds = new List<string>();
			List<string> lcvcodEtaps = new List<string>();
			List<string> lcvcodFuens = new List<string>();
			List<string> lcvcodClies = new List<string>();
			List<int> lcvnumEnsas = new List<int>();
			List<string> lcvtmsEnsas = new List<string>();
			List<string> lcvcodUsuas = new List<string>();
			DcNivel dcNivel = null;
			RDalvedor rDalvedor = null;
			bool result;
			try
			{
				// The dialog path builds a fresh RDalvedor and lets the dialog fill its filters
				// for the RDalvedor object type.
				if (vioRDalvedor == null)
				{
					gifFiltroDalvedor gifFiltroDalvedor = new gifFiltroDalvedor();
					if (!gifFiltroDalvedor.ShowDialog().Value)
					{
						result = false;
						return result;
					}
					rDalvedor = new RDalvedor();
					gifFiltroDalvedor.llenarFiltros(rDalvedor.coFlts, eTipoObjetoR.RDalvedor);
				}
				else
				{
					rDalvedor = vioRDalvedor;
				}
				// Levels are appended to whatever the report already holds. The caller shown here
				// passes a new report, so these three are its only levels.
				List<DcNivel> coDcNiveles = rDalvedor.coDcNiveles;
				dcNivel = new DcNivel("ivcodProd");
				coDcNiveles.Add(dcNivel);
				dcNivel = new DcNivel("ivcodEtap");
				coDcNiveles.Add(dcNivel);
				dcNivel = new DcNivel("ivcodFuen");
				coDcNiveles.Add(dcNivel);
				DcVariable dcVariable = null;
				// Variable order gives avdtm 0 = dtmDalvedor, avstr 0 = clie, avstr 1 = usua, and
				// avval 0 = numDalvedor.
				List<DcVariable> coDcVariables = rDalvedor.coDcVariables;
				dcVariable = new DcVariable("ivdtmDalvedor", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivcodClie", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivcodUsua", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivnumDalvedor", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				rDalvedor.DbLeer();
				if (rDalvedor.ioRInfoKO == null) return false;
				RInfoKO ioRInfoKO = rDalvedor.ioRInfoKO;
				int livnumColStr = 0;
				int livnumColVal = 0;
				int livnumColDtm = 0;
				// Date, string and numeric columns each have their own counter starting at 0. Each
				// counter is advanced in the order the variables of its kind were added above.
				DateTime[] lavdtmDalvedors = ioRInfoKO.avdtm[livnumColDtm++];
				string[] lavcodClies = ioRInfoKO.avstr[livnumColStr++];
				string[] lavcodUsuas = ioRInfoKO.avstr[livnumColStr++];
				double[] lavnumEnsas = ioRInfoKO.avval[livnumColVal++];
				foreach (NivelKO loNivelProd in rDalvedor.ioRInfoKO.aoNivelKOs)
				{
					using (IEnumerator<NivelKO> loEnumEtaps = ((IEnumerable<NivelKO>)loNivelProd.aoNivelKOs).GetEnumerator())
					{
						while (loEnumEtaps.MoveNext())
						{
							NivelKO loNivelEtap = loEnumEtaps.Current;
							using (IEnumerator<NivelKO> loEnumFuens = ((IEnumerable<NivelKO>)loNivelEtap.aoNivelKOs).GetEnumerator())
							{
								while (loEnumFuens.MoveNext())
								{
									NivelKO loNivelFuen = loEnumFuens.Current;
									// Rows are read from the source level's range, so each
									// inspection header becomes one output row.
									for (int i = loNivelFuen.ivnumFila; i < loNivelFuen.ivnumFila + loNivelFuen.ivnumFilas; i++)
									{
										lcvcodProds.Add(loNivelProd.ivcod);
										lcvcodEtaps.Add(loNivelEtap.ivcod);
										lcvcodFuens.Add(loNivelFuen.ivcod);
										if (i >= lavdtmDalvedors.Length)
										{
											continue;
										}
										// Timestamps are formatted as 14-digit yyyyMMddHHmmss
										// text, the form the date filters parse back.
										lcvtmsEnsas.Add(lavdtmDalvedors[i].ToString("yyyyMMddHHmmss"));
										lcvnumEnsas.Add(Convert.ToInt32(lavnumEnsas[i]));
										lcvcodUsuas.Add(lavcodUsuas[i]);
										lcvcodClies.Add(lavcodClies[i]);
									}
								}
							}
						}
					}
				}
				ravcodEtaps = lcvcodEtaps.ToArray();
				ravcodFuens = lcvcodFuens.ToArray();
				ravcodProds = lcvcodProds.ToArray();
				ravcodUsuas = lcvcodUsuas.ToArray();
				ravcodClies = lcvcodClies.ToArray();
				ravnumEnsas = lcvnumEnsas.ToArray();
				ravtmsEnsas = lcvtmsEnsas.ToArray();
				result = true;
			}
			catch (Exception ex)
			{
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorCabs " + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Pending characteristics for a list of inspection numbers. Besides the number list, the
		/// state filter ieEstadoDalvedorCaraPend is fixed to 10. Each output row pairs a
		/// characteristic code with an inspection number, grouped by characteristic.
		/// </summary>
		public bool GetDalvedorCaraPendsDeNumEnsas(double[] vavnumEnsas, ref int[] ravnumEnsas, ref string[] ravcodCaras)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			List<string> lcvcodCaras = new List<string>();
			List<int> lcvnumEnsas = new List<int>();
			DcNivel dcNivel = null;
			RDalvedorCaraPend rDalvedorCaraPend = null;
			bool result;
			try
			{
				rDalvedorCaraPend = new RDalvedorCaraPend();
				FltNumero fltNumero = (FltNumero)rDalvedorCaraPend.coFlts["ivnumDalvedor"];
				fltNumero.ieTipoFltNumero = eTipoFltNumero.Lista;
				fltNumero.avval = vavnumEnsas;
				rDalvedorCaraPend.coFlts.AsignarFltDirecto("ieEstadoDalvedorCaraPend", 10);
				List<DcNivel> coDcNiveles = rDalvedorCaraPend.coDcNiveles;
				dcNivel = new DcNivel("ivcodCara");
				coDcNiveles.Add(dcNivel);
				DcVariable dcVariable = null;
				List<DcVariable> coDcVariables = rDalvedorCaraPend.coDcVariables;
				dcVariable = new DcVariable("ivnumDalvedor", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				rDalvedorCaraPend.DbLeer();
				if (rDalvedorCaraPend.ioRInfoKO == null) return false;
				RInfoKO ioRInfoKO = rDalvedorCaraPend.ioRInfoKO;
				int livnumColVal = 0;
				// The single variable makes avval 0 the inspection number of each row.
				double[] lavnumEnsas = ioRInfoKO.avval[livnumColVal++];
				using (IEnumerator<NivelKO> loEnumCaras = ((IEnumerable<NivelKO>)rDalvedorCaraPend.ioRInfoKO.aoNivelKOs).GetEnumerator())
				{
					while (loEnumCaras.MoveNext())
					{
						NivelKO loNivelCara = loEnumCaras.Current;
						for (int i = loNivelCara.ivnumFila; i < loNivelCara.ivnumFila + loNivelCara.ivnumFilas; i++)
						{
							lcvcodCaras.Add(loNivelCara.ivcod);
							lcvnumEnsas.Add(Convert.ToInt32(lavnumEnsas[i]));
						}
					}
				}
				ravcodCaras = lcvcodCaras.ToArray();
				ravnumEnsas = lcvnumEnsas.ToArray();
				result = true;
			}
			catch (Exception ex)
			{
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorPendsDeNumEnsas" + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Lists the characteristics expected for a product and stage, taken from configuration
		/// rather than from inspection data. A characteristic is included when a protocol of that
		/// product and stage contains it and its product-characteristic record carries the
		/// product's current version number. There is no try block, so errors propagate without the
		/// message box.
		/// </summary>
		public void GetDalvedorCaraPendsDeProdEtap(string vivcodProd, string vivcodEtap, ref string[] ravcodCaras)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			List<string> lcvcodCaras = new List<string>();
			// Both codes are checked against the caches first. An unknown product or stage throws
			// a formatted error instead of returning an empty list.
			VProd vProd = VProds.Cache.GetVProd(vivcodProd, 0);
			if (vProd == null)
			{
				throw new Exception(string.Format(Resource1.Dalvedor_ProdInexistente, vivcodProd));
			}
			VEtap vEtap = VEtaps.Cache.GetVEtap(vivcodEtap, 0);
			if (vEtap == null)
			{
				throw new Exception(string.Format(Resource1.Dalvedor_EtapInexistente, vivcodEtap));
			}
			string ivcodFami = vProd.ivcodFami;
			VProts vProtsDeProdEtap = VProts.Cache.GetVProtsDeProdEtap(vivcodProd, vivcodEtap, 0);
			foreach (VProt loVProt in vProtsDeProdEtap)
			{
				VProtCaras vProtCarasDeProt = VProtCaras.Cache.GetVProtCarasDeProt(loVProt.ivcodProt, 0, 0);
				foreach (VProtCara loVProtCara in vProtCarasDeProt)
				{
					// The Contains check keeps each characteristic once, in order of first
					// appearance across protocols. It is a linear search, so the cost grows with
					// the square of the list size.
					if (!lcvcodCaras.Contains(loVProtCara.ivcodCara))
					{
						IVProdCara iVProdCara = VProdCaras.Cache.GetIVProdCara(vivcodProd, vivcodEtap, loVProtCara.ivcodCara, 0, 0);
						if (iVProdCara != null)
						{
							// Only a product-characteristic at the product's current version
							// counts; a record at any other version is skipped.
							if (iVProdCara.ivnroVersion == vProd.ivnroVersion)
							{
								lcvcodCaras.Add(loVProtCara.ivcodCara);
							}
						}
					}
				}
			}
			// The result comes back only through the ref array; there is no success flag.
			ravcodCaras = lcvcodCaras.ToArray();
		}

		/// <summary>
		/// Identifier values for a list of inspection numbers, grouped by identifier code, with one
		/// output row per stored value. Variable order gives avval 0 as the inspection number and
		/// avstr 0 as the stored value.
		/// </summary>
		public bool GetDalvedorIdsDeNumEnsas(double[] vavnumEnsas, ref int[] ravnumEnsas, ref string[] ravcodIds, ref string[] ravnomIds, ref string[] ravstrValors)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			List<string> lcvcodIds = new List<string>();
			List<string> lcvnomIds = new List<string>();
			List<string> lcvstrValors = new List<string>();
			List<int> lcvnumEnsas = new List<int>();
			DcNivel dcNivel = null;
			RDalvedorId rDalvedorId = null;
			bool result;
			try
			{
				rDalvedorId = new RDalvedorId();
				FltNumero fltNumero = (FltNumero)rDalvedorId.coFlts["ivnumDalvedor"];
				fltNumero.ieTipoFltNumero = eTipoFltNumero.Lista;
				fltNumero.avval = vavnumEnsas;
				List<DcNivel> coDcNiveles = rDalvedorId.coDcNiveles;
				dcNivel = new DcNivel("ivcodId");
				coDcNiveles.Add(dcNivel);
				DcVariable dcVariable = null;
				List<DcVariable> coDcVariables = rDalvedorId.coDcVariables;
				dcVariable = new DcVariable("ivnumDalvedor", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				dcVariable = new DcVariable("ivnomValorId", eTipoDcVariable.Valor);
				coDcVariables.Add(dcVariable);
				rDalvedorId.DbLeer();
				if (rDalvedorId.ioRInfoKO == null) return false;
				RInfoKO ioRInfoKO = rDalvedorId.ioRInfoKO;
				int livnumColStr = 0;
				int livnumColVal = 0;
				double[] lavnumEnsas = ioRInfoKO.avval[livnumColVal++];
				string[] lavnomValorIds = ioRInfoKO.avstr[livnumColStr++];
				foreach (NivelKO nivelKO in rDalvedorId.ioRInfoKO.aoNivelKOs)
				{
					// Each identifier group is looked up in the cache once. The result decides how
					// every row of that group is rendered.
					VId vId = VIds.Cache.GetVId(nivelKO.ivcod, 0);
					for (int i = nivelKO.ivnumFila; i < nivelKO.ivnumFila + nivelKO.ivnumFilas; i++)
					{
						lcvcodIds.Add(nivelKO.ivcod);
						lcvnumEnsas.Add(Convert.ToInt32(lavnumEnsas[i]));
						if (vId != null)
						{
							lcvnomIds.Add(vId.ivnomId);
							// A known identifier supplies its display name, and its stored value
							// is converted according to its type. A null or empty value becomes an
							// empty string without conversion.
							if (!string.IsNullOrEmpty(lavnomValorIds[i]))
							{
								lcvstrValors.Add(AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(vId.ieTipoId, lavnomValorIds[i]));
							}
							else
							{
								lcvstrValors.Add("");
							}
						}
						else
						{
							// An identifier missing from the cache falls back to its code as the
							// name and to its raw stored value, which may be null.
							lcvnomIds.Add(nivelKO.ivcod);
							lcvstrValors.Add(lavnomValorIds[i]);
						}
					}
				}
				ravcodIds = lcvcodIds.ToArray();
				ravnomIds = lcvnomIds.ToArray();
				ravstrValors = lcvstrValors.ToArray();
				ravnumEnsas = lcvnumEnsas.ToArray();
				result = true;
			}
			catch (Exception ex)
			{
				if (Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString()); else throw new Exception("GetDalvedorIdsdeNumEnsas " + ex.ToString());
				throw;
			}
			return result;
		}

		/// <summary>
		/// Returns the name and type letter of a characteristic. An unknown code returns false and
		/// leaves both ref values as passed.
		/// </summary>
		public bool GetNomYTipoCara(string vivcodCara, ref string rivnomCara, ref string rivbitTipo)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			IVCara vCara = VCaras.Cache.GetVCara(vivcodCara, 0);
			if (vCara != null)
			{
				rivnomCara = vCara.ivnomCara;
				eTipoCara ieTipoCara = vCara.ieTipoCara;
				// AbierChkFp maps to A, Categoria to C and VarNum to V. Any other type leaves
				// rivbitTipo as passed while the method still returns true.
				if (ieTipoCara != eTipoCara.eCar_AbierChkFp)
				{
					if (ieTipoCara != eTipoCara.eCar_Categoria)
					{
						if (ieTipoCara == eTipoCara.eCar_VarNum)
						{
							rivbitTipo = "V";
						}
					}
					else
					{
						rivbitTipo = "C";
					}
				}
				else
				{
					rivbitTipo = "A";
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		public string GetNomCaraCual(string vivcodCara, short vivnroCaraCual)
		{
			// Name of one numbered entry of a characteristic. A missing entry gives an empty
			// string instead of null, and no SpacPrincipal check is made.
			return VCaraCuals.Cache.GetNomCualDeNroCual(vivcodCara, vivnroCaraCual) ?? "";
		}

		public bool GetNomCaraCuals(string vivcodCara, ref short[] ravnroCaraCuals, ref string[] ravnomCaraCuals)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			VCaraCuals vCaraCualsDeCara = VCaraCuals.Cache.GetVCaraCualsDeCara(vivcodCara, 0);
			// The collection from the cache is sorted by ivnroOrden ascending before copying, so
			// both arrays come back in that order and pair index by index. The method always
			// returns true.
			vCaraCualsDeCara.Ordenar("ivnroOrden", ListSortDirection.Ascending);
			List<short> lcvnroCaraCuals = new List<short>();
			List<string> lcvnomCaraCuals = new List<string>();
			using (IEnumerator<VCaraCual> loEnumVCaraCuals = vCaraCualsDeCara.GetEnumerator())
			{
				while (loEnumVCaraCuals.MoveNext())
				{
					VCaraCual loVCaraCual = loEnumVCaraCuals.Current;
					lcvnroCaraCuals.Add(loVCaraCual.ivnroCaraCual);
					lcvnomCaraCuals.Add(loVCaraCual.ivnomCaraCual);
				}
			}
			ravnomCaraCuals = lcvnomCaraCuals.ToArray();
			ravnroCaraCuals = lcvnroCaraCuals.ToArray();
			return true;
		}

		public EspeCV GetEspeCV(string vivcodProd, string vivcodEtap, string vivcodCara)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			// Specification limits for a product, stage and characteristic. When no
			// product-characteristic is found, the method returns null rather than an empty
			// EspeCV.
			IVProdCara iVProdCara = VProdCaras.Cache.GetIVProdCara(vivcodProd, vivcodEtap, vivcodCara, 0, 1);
			EspeCV espeCV = new EspeCV();
			if (iVProdCara != null)
			{
				espeCV.ivblnLIE = iVProdCara.ivblnLIE;
				espeCV.ivblnLSE = iVProdCara.ivblnLSE;
				espeCV.ivblnVN = iVProdCara.ivblnVN;
				espeCV.ivvalLIE = iVProdCara.ivvalLIE;
				espeCV.ivvalLSE = iVProdCara.ivvalLSE;
				espeCV.ivvalVN = iVProdCara.ivvalVN;
				// Unit and decimal count exist only for numeric-variable characteristics and are
				// read through a VProdCaraV cast. For other types they keep EspeCV's defaults.
				if (iVProdCara.ieTipoCara == eTipoCara.eCar_VarNum)
				{
					espeCV.ivcodUnid = (iVProdCara as VProdCaraV).ivcodUnid;
					espeCV.ivnroDeci = (iVProdCara as VProdCaraV).ivnroDecimales;
				}
				return espeCV;
			}
			else return null;
		}

		public bool GetNomYEMailClie(string vivcodClie, ref string rivnomClie, ref string rivnomEMail)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			// Client name and e-mail by code. When the client is not in the cache, the method
			// returns false and leaves both ref values unchanged.
			VClie vClie = VClies.Cache.GetVClie(vivcodClie, 0);
			if (vClie != null)
			{
				rivnomClie = vClie.ivnomClie;
				rivnomEMail = vClie.ivnomEMail;
			}
			else
			{
				return false;
			}
			return true;
		}

		public bool GetNomYEMailFuen(string vivcodFuen, ref string rivnomFuen, ref string rivstrEMail)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			// Same pattern for a source: the cached name and e-mail, or false with the ref values
			// untouched.
			VFuen vFuen = VFuens.Cache.GetVFuen(vivcodFuen, 0);
			if (vFuen != null)
			{
				rivnomFuen = vFuen.ivnomFuen;
				rivstrEMail = vFuen.ivstrEMail;
			}
			else
			{
				return false;
			}
			return true;
		}

		public bool GetNomYEMailUsua(string vivcodUsua, ref string rivnomUsua, ref string rivnomEMail)
		{
			ISpacPrincipal spacPrincipal = SpacPrincipal.ioSpacPrincipal;
			if (spacPrincipal == null)
			{
				throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
			}
			// Same pattern for a user, read from the VUsuas cache.
			VUsua vUsua = VUsuas.Cache.GetVUsua(vivcodUsua, 0);
			if (vUsua != null)
			{
				rivnomUsua = vUsua.ivnomUsua;
				rivnomEMail = vUsua.ivnomEMail;
			}
			else
			{
				return false;
			}
			return true;
		}

		public bool Login()
		{
			// Delegates to the shared SpacMgr login check with -1, two nulls and the tag
			// S-Dalvedor, and returns its result unchanged.
			return this.mioSpacMgr.VerificarLogin(-1, null, null, "S-Dalvedor");
		}

		public string ivstrSpacV2Location
		{
			get
			{
				// A static SpacMgr value, so it is the same for every manager instance.
				return SpacMgr.ivstrSpacV2Location;
			}
		}
	}
}
