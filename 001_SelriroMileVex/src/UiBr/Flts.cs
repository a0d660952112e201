/*
 * A set of filters keyed by their code, plus a side list of extra filters that repeat a code
 * already present and carry further values for it. SetFlts copies a list of filters into the keyed
 * ones, the avbytSerializado setter does the same from bytes, and the AsignarFltDirecto overloads
 * set values on one filter by code. GetFlts collects only loaded filters, keyed and extra, and
 * feeds both serialization and ToString. ReSet clears values but keeps every keyed filter in
 * place.
 */
namespace Selriro.MileVex.UiBr {
	using System;
	using System.Runtime.Serialization;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using Selriro.MileVex;
	using Selriro.MileVex.BrDc;
	using Selriro.MileVex.UiBrDc;

	
	[Serializable]
	public class Flts : KeyedCollection<string, IFlt>
	{
		/// <summary>
		/// Each extra is kept whole rather than merged into the keyed filter with its code.
		/// </summary>
		private List<IFlt> mcoFltAdicionales = new List<IFlt>();

		public Flts()
		{
		
		}


		public void ReSet()
		{
			// Keyed filters stay in the collection; only their values are cleared.
			foreach(IFlt loFlt in this)
			{
				loFlt.Reset();
			}
			mcoFltAdicionales.Clear();
		}

		public void SetFlts(List<IFlt> vcoFlts)
		{
			ReSet();
			// A null list leaves every filter cleared.
			if (vcoFlts == null) return;
			List<string> lcvcodAplicados = new List<string>();
			foreach(IFlt loFlt in vcoFlts)
			{
				IFlt loFltMine = Contains(loFlt.ivcod) ? this[loFlt.ivcod] : null;
				// An unknown key is skipped, so filters later in the list are still applied.
				if (loFltMine == null) continue;
				// A second filter with a code already applied is an extra filter and is kept as one.
				if (lcvcodAplicados.Contains(loFlt.ivcod)) { mcoFltAdicionales.Add(loFlt); continue; }
				lcvcodAplicados.Add(loFlt.ivcod);
				// The first filter for a code copies its values into the keyed filter, which keeps
				// its own name, host and dependents; a keyed filter of another type is marked
				// applied with nothing copied.
				switch(loFltMine.ieTipoFlt)
				{
					case eTipoFlt.Texto:
						(loFltMine as FltTexto).Clonar(loFlt as FltTexto);
						break;
					case eTipoFlt.Numero:
						(loFltMine as FltNumero).Clonar(loFlt as FltNumero);
						break;
					case eTipoFlt.Fecha:
						(loFltMine as FltFecha).Clonar(loFlt as FltFecha);
						break;
					case eTipoFlt.Bln:
						(loFltMine as FltBln).Clonar(loFlt as FltBln);
						break;
				}
			}
		}

		public List<IFlt> GetFlts()
		{
			List<IFlt> loFlts = new List<IFlt>();
			foreach(IFlt loFlt in this)
			{
				// Unloaded filters, keyed or extra, are left out.
				if (loFlt.ivblnCargado)
					loFlts.Add(loFlt);
			}
			foreach(IFlt loFlt in mcoFltAdicionales)
			{
				if (loFlt.ivblnCargado)
					loFlts.Add(loFlt);
			}
			if (mcoFltAdicionales.Count >= 0)
			{
				// Keyed filters are added before extras, but List.Sort is not stable, so a keyed
				// filter and its extras may end up in any order among themselves.
				loFlts.Sort(delegate (IFlt f1, IFlt f2) { return f1.ivcod.CompareTo(f2.ivcod); });
			}
			return loFlts;
		}

		public bool IsFltCargado(string vivcodFlt)
		{
			try
			{
				// The indexer throws KeyNotFoundException for a code never added; otherwise the
				// keyed filter is checked first, then any extra with that code.
				if (this[vivcodFlt].ivblnCargado)
					return true;
				foreach(IFlt loFlt in mcoFltAdicionales)
				{
					if (loFlt.ivcod == vivcodFlt && loFlt.ivblnCargado)
						return true;
				}
			}
			finally{}	
			return false;
		}

		/// <summary>
		/// Round-trips only the loaded filters; reading back resets first and then copies values
		/// into the existing filters by code, and a further filter with the same code comes back as
		/// an extra filter.
		/// </summary>
		public byte[] avbytSerializado
		{
			get
			{
				using(MemoryStream loStream = new MemoryStream())
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter loFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					loFormatter.Serialize(loStream, GetFlts());
					return loStream.ToArray();
				}
			}
			set
			{
				ReSet();
				using(MemoryStream loStream = new MemoryStream(value))
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter loFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					// The binder limits which types the bytes may name; a payload that is not a
					// List<IFlt> becomes null and leaves every filter cleared.
					loFormatter.Binder = new FltsSerializationBinder();
					SetFlts(loFormatter.Deserialize(loStream) as List<IFlt>);
				}
			}
		}

		public void AddFltAdicional(IFlt vioFlt)
		{
			// An extra must share its code with a keyed filter.
			if (!Contains(vioFlt.ivcod))
			{
				throw new ArgumentException("Key " + vioFlt.ivcod + " not found as component filter in coFlts.");
			}
			mcoFltAdicionales.Add(vioFlt);
		}

		public string ToString(string vivstrSeparator)
		{
			List<IFlt> loFlts = GetFlts();
			System.Text.StringBuilder	loOutStr = new System.Text.StringBuilder();
			foreach (IFlt loFlt in loFlts)
			{
				// The separator follows every entry, so two loaded filters give A:x;B:y; with a
				// trailing separator.
				loOutStr.Append(loFlt.ToString() + vivstrSeparator);
			}
			
			return loOutStr.ToString();
		}
		public override string ToString()
		{
			return ToString(";");
		}


		/// <summary>
		/// The code is read when a filter is added; a duplicate code throws on Add, and changing
		/// ivcod later does not move the filter's key.
		/// </summary>
		protected override string GetKeyForItem(IFlt vioFlt)
		{
			return vioFlt.ivcod;
		}

		#region "Assigns objeto properies directly without Filter UI"
		/// <summary>
		/// The order of type tests matters: enums are tested after int and short, and an enum is
		/// converted to short whatever its underlying type.
		/// </summary>
		public void AsignarFltDirecto(string vivcodFlt, object vio)
		{
			// A null value passes none of the is tests and throws at vio.GetType() in the enum
			// check.
			if (vio is bool)
			{
				AsignarFltDirecto(vivcodFlt, (bool)vio);
			}
			else if (vio is string)
			{
				AsignarFltDirecto(vivcodFlt, (string)vio);
			}
			else if (vio is string[])
			{
				AsignarFltDirecto(vivcodFlt, (string[])vio);
			}
			else if (vio is List<string>)
			{
				AsignarFltDirecto(vivcodFlt, (List<string>)vio);
			}
			else if (vio is double)
			{
				AsignarFltDirecto(vivcodFlt, (double)vio);
			}
			else if (vio is int)
			{
				AsignarFltDirecto(vivcodFlt, (int)vio);
			}
			else if (vio is short)
			{
				AsignarFltDirecto(vivcodFlt, (short)vio);
			}
			else if (vio is List<double>)
			{
				AsignarFltDirecto(vivcodFlt, (List<double>)vio);
			}
			else if (vio is List<int>)
			{
				AsignarFltDirecto(vivcodFlt, (List<int>)vio);
			}
			else if (vio is List<short>)
			{
				AsignarFltDirecto(vivcodFlt, (List<short>)vio);
			}
			else if (vio.GetType().IsEnum)
			{
				// Convert.ToInt16 throws OverflowException for an enum value outside the short
				// range.
				AsignarFltDirecto(vivcodFlt, Convert.ToInt16(vio));
			}
			else if (vio is short[])
			{
				AsignarFltDirecto(vivcodFlt, new List<short>((short[])vio));
			}
			else if (vio is int[])
			{
				AsignarFltDirecto(vivcodFlt, new List<int>((int[])vio));
			}
			else
			{
				throw new Exception(string.Format("[AsignarFltDirecto] vio Type not sopported: {0}",vio.GetType().ToString()));
			}
		}


		public void AsignarFltDirecto(string vivcodFlt, string vivstr)
		{
			// The indexer throws for an unknown code. Text is parsed through ivstr, so commas,
			// spaces and quotes split it into values.
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Texto != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo Texto");
			((FltTexto)loFlt).ieTipoFltTexto = eTipoFltTexto.ConcordanciaTotal;
			((FltTexto)loFlt).ivstr = vivstr;			
		}

		public void AsignarFltDirecto(string vivcodFlt, string[] vavstr)
		{
			// Array entries are added as they are, with no splitting.
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Texto != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo Texto");
			((FltTexto)loFlt).ieTipoFltTexto = eTipoFltTexto.ConcordanciaTotal;
			((FltTexto)loFlt).costr.Clear();
			((FltTexto)loFlt).costr.AddRange(vavstr);			
		}
		public void AsignarFltDirecto(string vivcodFlt, List<string> vcvstr)
		{
			// The caller's list becomes the filter's value list itself, so later edits to it show
			// in the filter.
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Texto != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo Texto");
			((FltTexto)loFlt).ieTipoFltTexto = eTipoFltTexto.ConcordanciaTotal;
			((FltTexto)loFlt).costr = vcvstr;			
		}
		
		public void AsignarFltDirecto(string vivcodFlt, double vivval)
		{
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Numero != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo Numero");
			((FltNumero)loFlt).ivval = vivval;			
		}

		public void AsignarFltDirecto(string vivcodFlt, int vivnum)
		{
			// int and short widen to double and take the Numero path; the list forms convert each
			// element the same way.
			AsignarFltDirecto(vivcodFlt, (double)vivnum);
		}
		public void AsignarFltDirecto(string vivcodFlt, short vivnro)
		{
			AsignarFltDirecto(vivcodFlt, (double)vivnro);
		}
		public void AsignarFltDirecto(string vivcodFlt, List<double> vcvvals)
		{
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Numero != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo Numero");
			((FltNumero)loFlt).avval = vcvvals.ToArray();			
		}
		public void AsignarFltDirecto(string vivcodFlt, List<int> vcvnums)
		{
			AsignarFltDirecto(vivcodFlt, vcvnums.ConvertAll<double>(delegate(int x) { return x; }));
		}
		public void AsignarFltDirecto(string vivcodFlt, List<short> vcvnros)
		{
			AsignarFltDirecto(vivcodFlt, vcvnros.ConvertAll<double>(delegate(short x) { return x; }));
		}

		public void AsignarFltDirecto(string vivcodFlt, bool vivbln)
		{
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Bln != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo Binario");
			((FltBln)loFlt).ivbln = vivbln;			
		}

		public void AsignarFltDirecto(string vivcodFlt, DateTime vivdtmDesde, DateTime vivdtmHasta)
		{
			IFlt loFlt = this[vivcodFlt];
			if (eTipoFlt.Fecha != loFlt.ieTipoFlt)
				throw new ArgumentException("Solo puede asignarse a filtros de tipo FECHA");
			((FltFecha)loFlt).ivdtmDesde = vivdtmDesde;			
			((FltFecha)loFlt).ivdtmHasta = vivdtmHasta;			
		}

		#endregion

		internal sealed class FltsSerializationBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Throws if the named type cannot be resolved, then fails deserialization unless
				// IsPermitido accepts the type.
				Type loType = Type.GetType(typeName + ", " + assemblyName, true);
				if (!IsPermitido(loType))
					throw new SerializationException("Type not allowed: " + typeName);
				return loType;
			}

			private static bool IsPermitido(Type vioType)
			{
				// Arrays are judged by element type and generic types by each type argument,
				// recursively; delegates are refused. Types from this assembly pass; others pass
				// only from the assembly defining object and in System, System.Collections or
				// System.Collections.Generic, so List<string> and string[] pass while a type from
				// any other library fails.
				if (vioType.IsArray) return IsPermitido(vioType.GetElementType());
				if (typeof(Delegate).IsAssignableFrom(vioType)) return false;
				if (vioType.FullName == "System.DelegateSerializationHolder") return false;
				if (vioType.IsGenericType)
				{
					foreach (Type loArg in vioType.GetGenericArguments())
					{
						if (!IsPermitido(loArg)) return false;
					}
				}
				if (vioType.Assembly == typeof(Flts).Assembly) return true;
				if (vioType.Assembly != typeof(object).Assembly) return false;
				string lvstrNs = vioType.Namespace ?? string.Empty;
				return lvstrNs == "System" || lvstrNs == "System.Collections" || lvstrNs == "System.Collections.Generic";
			}
		}

	}
}
