/*
 * A text filter that holds a list of string values and a match kind, and turns them into a display
 * string, a DcFlt request for the data layer, or an in-memory test through IsMatch. Values arrive
 * through the ivstr setter or AddStr, both parsed by avstrDeStringConComas, or through the costr
 * list directly. The match kind in mieTipoFltTexto drives every later step: the decoration in
 * display text, the DcFlt type, and the comparison IsMatch uses. Dependent filters are carried
 * only into the DcFlt output.
 */
namespace Selriro.MileVex.UiBr {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Runtime.Serialization;
	using Selriro.MileVex;
	using Selriro.MileVex.BrDc;
	using Selriro.MileVex.UiBrDc;

	[Serializable]
	public class FltTexto : IFlt
	{

		#region "STATIC CONVERTERS"

		/// <summary>
		/// Splits a typed list into values. When the input holds any quote, commas and spaces
		/// outside quotes separate values and the quotes are dropped, so a, "b c",d gives a, b c
		/// and d. Without quotes only commas separate, so a, b gives a and " b". Empty pieces are
		/// removed, and a null input throws on the first Contains call.
		/// </summary>
		public static string[] avstrDeStringConComas(string vivstr)
		{
			bool lblnIsQuotedDoble = false;

			string loStr = vivstr;
			// Doubled quotes are swapped for placeholder tokens so the scan does not read them as
			// opening or closing quotes; they are restored in each value at the end.
			if (loStr.Contains("\"\"") || loStr.Contains("''"))	
			{
				lblnIsQuotedDoble = true;
				loStr = loStr.Replace("\"\"","~~~~//~~~~");
				loStr = loStr.Replace("''","~~~~==~~~~");
			}
			string[] loStrs = null;
			if (loStr.Contains("\"") || loStr.Contains("'"))
			{
				char[] loChars = loStr.ToCharArray();
				bool lblnIsQuoted1 = false;
				bool lblnIsQuoted2 = false;
				for (int i = 0; i < loChars.Length; i++)
				{
					// Each quote kind toggles only while the other is closed, so a double quote
					// inside single quotes stays as text; the quote itself becomes a separator and
					// vanishes from the result.
					if (loChars[i] == '\"' && !lblnIsQuoted1) {lblnIsQuoted2 = !lblnIsQuoted2; loChars[i] = '\n';}
					if (loChars[i] == '\'' && !lblnIsQuoted2) {lblnIsQuoted1 = !lblnIsQuoted1; loChars[i] = '\n';}
					if (!lblnIsQuoted1 && !lblnIsQuoted2 && (loChars[i] == ' ' || loChars[i] == ',')) loChars[i] = '\n';

				}	
				loStrs = new string(loChars).Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
			}				
			else
			{
				loStrs = loStr.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
			}				

			if (lblnIsQuotedDoble)
			{
				for (int i = 0; i < loStrs.Length; i++)
				{
					if (loStrs[i].Contains("~~~~//~~~~"))
					{
						loStrs[i] = loStrs[i].Replace("~~~~//~~~~","\"\"");
					}
					if (loStrs[i].Contains("~~~~==~~~~"))
					{
						loStrs[i] = loStrs[i].Replace("~~~~==~~~~","''");
					}
				}
			}
			return loStrs;

		}
		#endregion

		/// <summary>
		/// Excluded from binary serialization, so a filter read back from bytes has no host until
		/// one is set again.
		/// </summary>
		[NonSerialized()]
		IFltHost mioFltHost = null;

		[DataMember]
		private string mivcod;

		[DataMember]
		private string	mivnom;

		[DataMember]
		private List<string> mcostr;

		[DataMember]
		private eTipoFltTexto mieTipoFltTexto;

		[DataMember]
		private ePopularidadFlt miePopularidadFlt;

		[DataMember]
		private string	mivnomFullyQNameOfVSelCol = null;

		[DataMember]
		private bool mivblnDistinct = false;

		[DataMember]
		private IFlt[] maoFltDependientes = null;

		[DataMember]
		private eTipoDatoEmbebidoCorto mieTipoDatoEmbebidoCorto = eTipoDatoEmbebidoCorto.Texto;

		public FltTexto(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt)
		{
			mivcod = vivcod;
			mivnom = vivnom;
			mcostr = new List<string>();
			mieTipoFltTexto = eTipoFltTexto.ConcordanciaTotal;
			miePopularidadFlt = viePopularidadFlt;
		}
		

		public FltTexto(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, string vivnomFullyQNameOfVSelCol) : this(vivcod, vivnom, viePopularidadFlt)
		{
			mivnomFullyQNameOfVSelCol = vivnomFullyQNameOfVSelCol;			
		}

		public FltTexto(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, bool vivblnDistinct) : this(vivcod, vivnom, viePopularidadFlt)
		{
			mivblnDistinct = vivblnDistinct;			
		}

		public FltTexto(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, string vivnomFullyQNameOfVSelCol, bool vivblnDistinct) : this(vivcod, vivnom, viePopularidadFlt, vivnomFullyQNameOfVSelCol)
		{
			mivblnDistinct = vivblnDistinct;			
		}


		#region "IFlt implementation"		
		public string ivcod
		{
			get
			{
				return mivcod;
			}
			set
			{
				mivcod = value;
			}
		}

		public string ivnom
		{
			get
			{
				return mivnom;
			}
			set
			{
				mivnom = value;
			}
		}

		public bool ivblnDistinct
		{
			get
			{
				return mivblnDistinct;
			}
		}

		/// <summary>
		/// Replaces any previous dependents rather than appending to them.
		/// </summary>
		public void AddDependientes(IFlt[] vaoFlts)
		{
			maoFltDependientes = vaoFlts;
		}
		public void AddDependiente(IFlt vioFlt)
		{
			// The array is rebuilt on each append, so an array obtained earlier from
			// aoFltDependientes does not see the new item.
			if (maoFltDependientes == null) maoFltDependientes = new IFlt[] {vioFlt};
			else
			{
				List<IFlt> loFlts = new List<IFlt>(maoFltDependientes);
				loFlts.Add(vioFlt);
				maoFltDependientes = loFlts.ToArray();
			}
		}

		public IFlt[] aoFltDependientes
		{
			get
			{
				return maoFltDependientes;
			}
		}

		public  bool ivblnCargado
		{
			get
			{
				// Only the first value is checked for being non-empty.
				if (mcostr.Count == 0) return false;
				return !string.IsNullOrEmpty(mcostr[0]);
			}
		}

		public eTipoFlt ieTipoFlt
		{
			get
			{
				return eTipoFlt.Texto;
			}
		}

		public string ivstrValorCargado
		{
			get
			{
				// One value shows with its match decoration only. Otherwise range kinds show a - b
				// and need exactly two values, giving an error text for any other count; other
				// kinds wrap each value in brackets, so prefix matching on ab and cd gives
				// [ab...][cd...], and no values give an empty string.
				if (1 == mcostr.Count)
				{
					return ivstrValorTexto(mcostr[0]);
				}
				else
				{
					StringBuilder loStrVal = new StringBuilder();
					switch(mieTipoFltTexto)
					{
						case eTipoFltTexto.Rango:
						case eTipoFltTexto.RangoNumerico:
							if (mcostr.Count == 2)
								loStrVal.AppendFormat("{0} - {1}", ivstrValorTexto(mcostr[0]), ivstrValorTexto(mcostr[1]));
							else 
								loStrVal.Append("Error: for Range two values are needed");
							break;
						default:
							foreach (string loStrTmp in mcostr)
							{
								loStrVal.Append("[" + ivstrValorTexto(loStrTmp) + "]");
							}
							break;
					}
					return loStrVal.ToString();
				}
			}
		}


		public string ivnomFullyQNameOfVSelCol
		{
			get
			{
				return mivnomFullyQNameOfVSelCol;
			}
		}


		/// <summary>
		/// Decorates the formatted value as x for exact, x... for prefix, ...x... for partial and
		/// &lt;&gt;x for the negated kind; range kinds get no decoration.
		/// </summary>
		private string ivstrValorTexto(string vivstr)
		{
			switch(mieTipoFltTexto)
			{
				case eTipoFltTexto.ConcordanciaTotal:
					return ivstrValorFormateado(vivstr);
				case eTipoFltTexto.ConcordanciaInicio:
					return ivstrValorFormateado(vivstr) + "...";
				case eTipoFltTexto.ConcordanciaParcial:
					return "..." + ivstrValorFormateado(vivstr) + "...";
				case eTipoFltTexto.ConcordanciaNula:
					return "<>" + ivstrValorFormateado(vivstr);
				default:
					return ivstrValorFormateado(vivstr);
			}

		}

		private string ivstrValorFormateado(string vivstr)
		{
			try
			{
				return AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(mieTipoDatoEmbebidoCorto, vivstr);
			}
			catch(Exception)
			{
				// If the embedded-type conversion throws, the raw text is shown instead.
				return vivstr;
			}
		}


		public DcFlt ioDcFlt
		{
			get
			{
				DcFlt loDcFlt = new DcFlt();

				loDcFlt.ivcod = mivcod;

				// One value picks the single-string request type and any other count, zero
				// included, the array type. Range kinds need exactly two values and throw
				// otherwise; an unknown kind returns null.
				switch(mieTipoFltTexto)
				{
					case eTipoFltTexto.ConcordanciaTotal:
						if (1 == mcostr.Count) loDcFlt.ieTipoDcFlt = eTipoDcFlt.StringIgual; 
						else loDcFlt.ieTipoDcFlt = eTipoDcFlt.ArrayString;
						break;
					case eTipoFltTexto.ConcordanciaInicio:
						if (1 == mcostr.Count) loDcFlt.ieTipoDcFlt = eTipoDcFlt.StringInicio; 
						else loDcFlt.ieTipoDcFlt = eTipoDcFlt.ArrayStringInicio;
						break;
					case eTipoFltTexto.ConcordanciaParcial:
						if (1 == mcostr.Count) loDcFlt.ieTipoDcFlt = eTipoDcFlt.StringParcial; 
						else loDcFlt.ieTipoDcFlt = eTipoDcFlt.ArrayStringParcial;
						break;
					case eTipoFltTexto.ConcordanciaNula:
						if (1 == mcostr.Count) loDcFlt.ieTipoDcFlt = eTipoDcFlt.StringDiferente; 
						else loDcFlt.ieTipoDcFlt = eTipoDcFlt.ArrayStringDiferente;
						break;
					case eTipoFltTexto.Rango:
						if (2 != mcostr.Count) 
						{
							throw new ApplicationException("Two strings required to check range of values");
						}
						loDcFlt.ieTipoDcFlt = eTipoDcFlt.EntreString;
						break;
					case eTipoFltTexto.RangoNumerico:
						if (2 != mcostr.Count) 
						{
							throw new ApplicationException("Two strings required to check range of numerical Values");
						}
						loDcFlt.ieTipoDcFlt = eTipoDcFlt.EntreNum;
						break;
					default:
						return null;
				}

				loDcFlt.avstr = new string[mcostr.Count];
				mcostr.CopyTo(loDcFlt.avstr, 0);

				// Each dependent's own ioDcFlt is read, so dependents convert recursively and
				// their exceptions surface from this getter.
				if (maoFltDependientes != null)
				{
					List<DcFlt> loDcFlts = new List<DcFlt>();
					foreach (IFlt loFlt in maoFltDependientes)
					{
						loDcFlts.Add(loFlt.ioDcFlt);
					}
					loDcFlt.aoDcFlts = loDcFlts.ToArray();
				}
				
				return loDcFlt;
			}
		}

		public eTipoFltTexto ieTipoFltTexto
		{
			get
			{
				return mieTipoFltTexto;
			}
			set
			{
				mieTipoFltTexto = value;
			}
		}

				
		public ePopularidadFlt iePopularidadFlt
		{
			get
			{
				return miePopularidadFlt;
			}
			set
			{
				miePopularidadFlt = value;
			}
		}

		public string ivstr
		{
			set
			{
				// Setting replaces all values; null or empty leaves the filter unloaded.
				Reset();
				if (!string.IsNullOrEmpty(value))
					mcostr.AddRange(avstrDeStringConComas(value));
			}
		}

		public void AddStr(string vivstr)
		{
			// Unlike the ivstr setter, this keeps existing values and passes the text to the
			// parser unchecked, so it needs a non-null string.
			mcostr.AddRange(avstrDeStringConComas(vivstr));
		}

		public List<string> costr
		{
			get
			{
				return mcostr;
			}
			set
			{
				// The list is stored by reference, so later changes by the caller show up here and
				// Reset clears the caller's list too.
				mcostr = value;
			}
		}

		public void Reset()
		{
			mcostr.Clear();
		}

		public eTipoDatoEmbebidoCorto ieTipoDatoEmbebidoCorto
		{
			get
			{
				return mieTipoDatoEmbebidoCorto;
			}
			set
			{
				mieTipoDatoEmbebidoCorto = value;
			}
		}

		public IFltHost ioFltHost
		{
			get => mioFltHost;
			set => mioFltHost = value;
		}


	
		public void Clonar(FltTexto lio)
		{
			// Only values, match kind and embedded data type are copied; code, name, popularity,
			// distinct flag, column name, dependents and host stay as they are.
			mcostr = new List<string>(lio.costr);
			ieTipoFltTexto = lio.ieTipoFltTexto;
			mieTipoDatoEmbebidoCorto = lio.ieTipoDatoEmbebidoCorto;
		}

		public void Clonar(IFlt lio)
		{
			// A cast rather than as, so a filter of another class throws InvalidCastException.
			Clonar(((FltTexto)lio));
		}

		#endregion

		public IFlt NuevaInstancia()
		{
			// Same identity settings, but no values, exact matching and no dependents.
			FltTexto loFlt = new FltTexto(mivcod, mivnom, miePopularidadFlt, mivnomFullyQNameOfVSelCol, mivblnDistinct);			
			return loFlt;
		}

		public FltNumero NuevaInstanciaComoFltNumero()
		{
			FltNumero loFlt = new FltNumero(mivcod, mivnom, miePopularidadFlt, mivnomFullyQNameOfVSelCol, null, mivblnDistinct);
			return loFlt;

		}

		public FltFecha NuevaInstanciaComoFltFecha()
		{
			FltFecha loFlt = new FltFecha(mivcod, mivnom, miePopularidadFlt, mivblnDistinct);
			return loFlt;
		}

		public override string ToString()
		{
			if (ivblnCargado)
			{
				return string.Format("{0}:{1}", ivnom, ivstrValorCargado);
			}
			else
			 return ivnom;
		}

		public bool IsMatch(string vivstr)
		{
			switch(ieTipoFltTexto)
			{
				case eTipoFltTexto.ConcordanciaTotal:
					foreach(string loStrTmp in costr)
					{
						if (string.Compare(vivstr, loStrTmp, true) == 0)
						{
							return true;
						}
					}
					break;
				case eTipoFltTexto.ConcordanciaParcial:
					foreach(string loStrTmp in costr)
					{
						if ((vivstr.ToUpper()).Contains((loStrTmp.ToUpper())))
						{
							return true;
						}
					}
					break;
				case eTipoFltTexto.ConcordanciaInicio:
					foreach(string loStrTmp in costr)
					{
						if ((vivstr.ToUpper()).StartsWith((loStrTmp.ToUpper())))
						{
							return true;
						}
					}
					break;
				case eTipoFltTexto.ConcordanciaNula:
					foreach(string loStrTmp in costr)
					{
						// The negated kind returns true as soon as any stored value is missing
						// from the input, so with values a and b the input a matches because it
						// lacks b.
						if (!(vivstr.ToUpper()).Contains((loStrTmp.ToUpper())))
						{
							return true;
						}
					}
					break;
				case eTipoFltTexto.Rango:
				case eTipoFltTexto.RangoNumerico:
					// Range kinds test exact, case-sensitive membership in the stored values, not
					// a comparison between bounds.
					if (costr.Contains(vivstr))
					{
						return true;
					}
					break;
			}
			// With no stored values every kind falls through to false.
			return false;
		}
	}
}
