/*
 * Converts embedded values between typed .NET objects and the strings they are stored as: a short
 * text (vivobs) and, for larger kinds, a payload string (vivrtf). GetPropDeObjeto and
 * GetDatoEmbebidoDeObjeto write scalars in fixed forms such as yyyyMMdd and "1"/"0". For rich
 * text, images, spreadsheets and tables, GetPropDeObjeto compresses the bytes with AcedDeflator
 * and Base64-encodes them. GetObjetoDeProp and GetObjetoDeDatoEmbebido reverse this, while
 * GetStrDeProp and GetStrDeDatoEmbebido produce display text. Readers strip one pair of
 * surrounding square brackets from payloads, and the yes/no words follow the current thread
 * culture.
 */
using System.Data;
using System.Globalization;
using System.Net.Mail;
using System.Threading;

namespace Selriro.MileVex.UiBrDc
{
	/// <summary>
	/// Every decoder here expects the encodings that GetPropDeObjeto writes, so a format change on
	/// one side needs the matching change on the other.
	/// </summary>
	public static class AuxLOBs
	{
		/// <summary>
		/// Turns a stored pair back into a typed object chosen by vie. Scalar kinds read vivobs,
		/// while rich text, images, spreadsheets and tables decode the Base64 payload in vivrtf.
		/// Empty input gives a neutral value for each kind instead of throwing: 0, false, an empty
		/// string or null.
		/// </summary>
		public static object GetObjetoDeProp(eTipoDatoEmbebido vie, string vivobs, string vivrtf)
		{
			byte[] abytComprimida = null;
			byte[] abytDescomprimida = null;
			System.IO.FileStream ios = null;
			System.IO.MemoryStream ioms = null;
			switch (vie)
			{
				case eTipoDatoEmbebido.Texto:
					return vivobs;
				case eTipoDatoEmbebido.TextoRico:
					if (!string.IsNullOrEmpty(vivrtf))
					{
						// A payload such as "[abc]" is unwrapped to "abc" before decoding, and
						// strings of two characters or fewer are passed on as they are.
						if (vivrtf.Length > 2)
						{
							if (vivrtf[0] == '[' && vivrtf[vivrtf.Length - 1] == ']')
							{ return ivstrDescomprimida(vivrtf.Substring(1, vivrtf.Length - 2)); }
							else { return ivstrDescomprimida(vivrtf); }
						}
						else { return ivstrDescomprimida(vivrtf); }
					}
					else { return ""; }
				case eTipoDatoEmbebido.NumeroEntero:
					if (string.IsNullOrEmpty(vivobs)) { return 0; }
					return System.Convert.ToInt32(vivobs);
				case eTipoDatoEmbebido.NumeroPuntoFlotante:
					if (string.IsNullOrEmpty(vivobs)) { return 0; }
					return System.Convert.ToDouble(vivobs, CultureInfo.InvariantCulture);
				case eTipoDatoEmbebido.Fecha:
					if (string.IsNullOrEmpty(vivobs)) { return ""; }
					// Stored dates use the fixed yyyyMMdd form written by GetPropDeObjeto, so any
					// other shape makes ParseExact throw out of this method.
					return System.DateTime.ParseExact(vivobs, "yyyyMMdd", CultureInfo.InvariantCulture);
				case eTipoDatoEmbebido.FechaHora:
					if (string.IsNullOrEmpty(vivobs)) { return ""; }
					return System.DateTime.ParseExact(vivobs, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				case eTipoDatoEmbebido.SiNo:
					if (string.IsNullOrEmpty(vivobs)) { return false; }
					// Only the exact string "1" is true, and "0", "true" or any other text is
					// false.
					return (vivobs == "1");
				case eTipoDatoEmbebido.Grafico:
					// Any failure while decoding, decompressing or building the image is swallowed
					// and reported as null.
					try
					{
						if (string.IsNullOrEmpty(vivrtf)) { return null; }
						abytComprimida = System.Convert.FromBase64String(vivrtf);
						abytDescomprimida = BrDc.AcedInflator.Instance.Decompress(abytComprimida, 0, 0, 0);
						ioms = new System.IO.MemoryStream();
						// GetUpperBound(0) + 1 equals the array length, so the whole decompressed
						// buffer is copied.
						ioms.Write(abytDescomprimida, 0, abytDescomprimida.GetUpperBound(0) + 1);
						System.Drawing.Image aios = System.Drawing.Image.FromStream(ioms);
						return aios;
					}
					catch (System.Exception) { return null; }
				case eTipoDatoEmbebido.Excel:
					if (string.IsNullOrEmpty(vivrtf)) { return null; }
					// The spreadsheet payload is two Base64 parts separated by a space: the file
					// bytes, then a preview image. Base64 never contains a space, so the first
					// part is exactly the file.
					string[] avivrtf = vivrtf.Split(' ');
					abytComprimida = System.Convert.FromBase64String(avivrtf[0]);
					abytDescomprimida = BrDc.AcedInflator.Instance.Decompress(abytComprimida, 0, 0, 0);
					// vivobs holds the extension stored by GetPropDeObjeto and is handed to
					// TmpFileMgr.GetTmpFile. The method returns the temporary path rather than the
					// contents, and unlike the image and table cases, errors here are not caught.
					string vivtmp = TmpFileMgr.GetTmpFile(vivobs);
					ios = new System.IO.FileStream(vivtmp, System.IO.FileMode.Create);
					ios.Write(abytDescomprimida, 0, abytDescomprimida.GetUpperBound(0) + 1);
					ios.Close();
					return vivtmp;
				case eTipoDatoEmbebido.Tabla:
					try
					{
						if (string.IsNullOrEmpty(vivrtf)) { return null; }
						abytComprimida = System.Convert.FromBase64String(vivrtf);
						abytDescomprimida = BrDc.AcedInflator.Instance.Decompress(abytComprimida, 0, 0, 0);
						ioms = new System.IO.MemoryStream();
						ioms.Write(abytDescomprimida, 0, abytDescomprimida.GetUpperBound(0) + 1);
						// Writing leaves the position at the end, so the stream must be rewound or
						// ReadXml would find no data.
						ioms.Position = 0;
						DataTable aioTabla = new DataTable();
						// The XML was written with XmlWriteMode.WriteSchema, so the new table
						// recovers its columns from the payload itself.
						aioTabla.ReadXml(ioms);
						return aioTabla;
					}
					catch (System.Exception) { return null; }
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns a preview image for a stored spreadsheet. A one-part payload holds only the
		/// file, so it is written to a temporary file and rendered through AuxXls.ioImgDeXls. A
		/// two-part payload already carries a compressed image in its second part, which is decoded
		/// directly.
		/// </summary>
		public static System.Drawing.Image GetImgDePropExcel(string vivrtf)
		{
			if (string.IsNullOrEmpty(vivrtf)) return null;
			string[] avivrtf = vivrtf.Split(' ');
			byte[] avbytComprimida = null;
			byte[] avbytDescomprimida = null;
			if (avivrtf.Length == 1)
			{
				avbytComprimida = System.Convert.FromBase64String(avivrtf[0]);
				avbytDescomprimida = BrDc.AcedInflator.Instance.Decompress(avbytComprimida, 0, 0, 0);
				string ivtmp = TmpFileMgr.GetTmpFile("XLS");
				System.IO.FileStream ios = new System.IO.FileStream(ivtmp, System.IO.FileMode.Create);
				ios.Write(avbytDescomprimida, 0, avbytDescomprimida.GetUpperBound(0) + 1);
				ios.Close();
				return UiBr.AuxXls.ioImgDeXls(ivtmp);
			}
			else
			{
				avbytComprimida = System.Convert.FromBase64String(avivrtf[1]);
				avbytDescomprimida = BrDc.AcedInflator.Instance.Decompress(avbytComprimida, 0, 0, 0);
				System.IO.MemoryStream ioms = new System.IO.MemoryStream();
				ioms.Write(avbytDescomprimida, 0, avbytDescomprimida.GetUpperBound(0) + 1);
				System.Drawing.Image ioimg = System.Drawing.Image.FromStream(ioms);
				return ioimg;
			}
		}

		/// <summary>
		/// Produces display text for a stored pair. vivobs is first unwrapped from square brackets
		/// into ivobs, so "[42]" becomes "42", and the number, date and yes/no branches work on
		/// that copy. Texto returns the original vivobs, and numbers and dates are formatted in the
		/// current culture.
		/// </summary>
		public static string GetStrDeProp(eTipoDatoEmbebido vie, string vivobs, string vivrtf)
		{
			string ivobs = vivobs;
			if (ivobs != null)
			{
				if (ivobs.Length > 2)
				{
					if (ivobs[0] == '[' && ivobs[ivobs.Length - 1] == ']')
					{
						ivobs = ivobs.Substring(1, ivobs.Length - 2);
					}
				}
			}
			switch (vie)
			{
				case eTipoDatoEmbebido.Texto:
					return vivobs;
				case eTipoDatoEmbebido.TextoRico:
					if (vivrtf.Length > 2)
					{
						if (vivrtf[0] == '[' && vivrtf[vivrtf.Length - 1] == ']')
						{ return ivstrDescomprimida(vivrtf.Substring(1, vivrtf.Length - 2)); }
						else { return ivstrDescomprimida(vivrtf); }
					}
					else { return ivstrDescomprimida(vivrtf); }
				case eTipoDatoEmbebido.NumeroEntero:
					if (string.IsNullOrEmpty(ivobs)) return "";
					return System.Convert.ToInt32(ivobs).ToString();
				case eTipoDatoEmbebido.NumeroPuntoFlotante:
					if (string.IsNullOrEmpty(ivobs)) return "";
					return System.Convert.ToDouble(ivobs, CultureInfo.InvariantCulture).ToString();
				case eTipoDatoEmbebido.Fecha:
					if (string.IsNullOrEmpty(ivobs)) return "";
					return System.DateTime.ParseExact(ivobs, "yyyyMMdd", CultureInfo.InvariantCulture).ToShortDateString();
				case eTipoDatoEmbebido.FechaHora:
					if (string.IsNullOrEmpty(ivobs)) return "";
					return System.DateTime.ParseExact(ivobs, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString();
				// "1" shows the localised yes word, and any other non-empty value shows the no
				// word.
				case eTipoDatoEmbebido.SiNo:
					if (string.IsNullOrEmpty(ivobs)) return "";
					if (ivobs == "1") return AuxTipoDatoEmbebidoCorto.ivstrSI;
					return AuxTipoDatoEmbebidoCorto.ivstrNO;
				// Binary kinds are not rendered: each shows a short tag, or "-" when no payload is
				// stored.
				case eTipoDatoEmbebido.Grafico:
					if (string.IsNullOrEmpty(vivrtf)) return "-";
					return "[graf]";
				case eTipoDatoEmbebido.Excel:
					if (string.IsNullOrEmpty(vivrtf)) return "-";
					return "[xls]";
				case eTipoDatoEmbebido.Tabla:
					if (string.IsNullOrEmpty(vivrtf)) return "-";
					return "[tbl]";
			}
			// Reached only for kinds without a case, which therefore display as null.
			return null;
		}

		/// <summary>
		/// Encodes vio into the pair that GetObjetoDeProp reads. Both outputs start null and stay
		/// null when vio is null. Scalars go into rivobs in fixed forms with rivrtf null, while
		/// binary kinds put a marker or an extension into rivobs and compressed Base64 bytes into
		/// rivrtf.
		/// </summary>
		public static void GetPropDeObjeto(object vio, eTipoDatoEmbebido vie, out string rivobs, out string rivrtf)
		{
			rivobs = null;
			rivrtf = null;
			if (vio == null) return;

			byte[] abytComp = null, abytDescomp;
			int ivintLargoArchivo = 0;
			string ivtmp = null;
			System.Drawing.Image ioimg = null;
			System.IO.FileStream ios = null;
			int ivint = 0;
			double ivdbl;

			switch (vie)
			{
				case eTipoDatoEmbebido.Texto:
					rivobs = vio.ToString();
					rivrtf = null;
					break;
				case eTipoDatoEmbebido.TextoRico:
					rivobs = "[RTF]";
					rivrtf = ivstrComprimida(vio.ToString());
					break;
				case eTipoDatoEmbebido.NumeroEntero:
					// Text that does not parse as an int in the current culture is stored as an
					// empty string rather than rejected.
					if (int.TryParse(vio.ToString(), out ivint))
					{
						rivobs = ivint.ToString();
					}
					else
					{
						rivobs = "";
					}
					rivrtf = null;
					break;
				case eTipoDatoEmbebido.NumeroPuntoFlotante:
					// Parsing uses the current culture, and any comma then becomes a dot. A comma
					// culture writing 3,5 therefore stores "3.5", which GetObjetoDeProp reads back
					// with the invariant culture.
					if (double.TryParse(vio.ToString(), out ivdbl))
					{
						rivobs = ivdbl.ToString().Replace(",", ".");
					}
					else
					{
						rivobs = "";
					}
					rivrtf = null;
					break;
				case eTipoDatoEmbebido.Fecha:
					// The check compares the runtime type's Name. A DateTime is formatted
					// directly, anything else goes through ToString and a current-culture
					// TryParse, and unparseable input is stored as empty.
					if (vio.GetType().Name != "DateTime")
					{
						System.DateTime ioDate;
						if (System.DateTime.TryParse(vio.ToString(), out ioDate))
						{ rivobs = ioDate.ToString("yyyyMMdd"); }
						else rivobs = "";
					}
					else
					{ rivobs = ((System.DateTime)vio).ToString("yyyyMMdd"); }
					rivrtf = null;
					break;
				case eTipoDatoEmbebido.FechaHora:
					if (vio.GetType().Name != "DateTime")
					{
						System.DateTime ioDate;
						if (System.DateTime.TryParse(vio.ToString(), out ioDate))
						{ rivobs = ioDate.ToString("yyyyMMddHHmmss"); }
						else rivobs = "";
					}
					else
					{ rivobs = ((System.DateTime)vio).ToString("yyyyMMddHHmmss"); }
					rivrtf = null;
					break;
				case eTipoDatoEmbebido.SiNo:
					if (vio.GetType().Name != "Boolean")
					{
						// A non-bool counts as yes only when its text equals the current culture's
						// yes word, ignoring case, such as "SI" under a Spanish culture.
						// Everything else stores "0".
						if (vio.ToString().ToUpper() == AuxTipoDatoEmbebidoCorto.ivstrSI.ToUpper()) rivobs = "1";
						else rivobs = "0";
					}
					else rivobs = ((bool)vio) ? "1" : "0";
					rivrtf = null;
					break;
				case eTipoDatoEmbebido.Grafico:
					// A string is taken as a file path, and the whole file is read as the image
					// bytes.
					if (vio.GetType().Name == "String")
					{
						ivtmp = (string)vio;
						ios = new System.IO.FileStream(ivtmp, System.IO.FileMode.Open);
						ivintLargoArchivo = (int)ios.Length;
						abytComp = new byte[ivintLargoArchivo];
						ios.Read(abytComp, 0, ivintLargoArchivo);
						ios.Close();
					}
					else if (vio.GetType().Name == "Image" || vio.GetType().Name == "Bitmap")
					{
						// An Image or Bitmap is saved to a temporary file to obtain its encoded
						// bytes, and that file is deleted afterwards.
						ivtmp = System.IO.Path.GetTempFileName();
						ioimg = (System.Drawing.Image)vio;
						ioimg.Save(ivtmp);
						ios = new System.IO.FileStream(ivtmp, System.IO.FileMode.Open);
						ivintLargoArchivo = (int)ios.Length;
						abytComp = new byte[ivintLargoArchivo];
						ios.Read(abytComp, 0, ivintLargoArchivo);
						ios.Close();
						System.IO.File.Delete(ivtmp);
					}
					// The bytes are compressed with AcedDeflator at Maximum level and then
					// Base64-encoded, and abytDescomp receives the compressed result.
					abytDescomp = BrDc.AcedDeflator.Instance.Compress(abytComp, 0, ivintLargoArchivo, BrDc.AcedCompressionLevel.Maximum, 0, 0);
					rivobs = "[IMG]";
					rivrtf = System.Convert.ToBase64String(abytDescomp);
					break;
				case eTipoDatoEmbebido.Excel:
					rivobs = "xls";
					// Only a file path is accepted, and rivobs becomes its extension without the
					// dot, so "book.xlsx" gives "xlsx". GetObjetoDeProp later passes that value to
					// TmpFileMgr.GetTmpFile.
					if (vio.GetType().Name == "String")
					{
						ivtmp = (string)vio;
						ios = new System.IO.FileStream(ivtmp, System.IO.FileMode.Open);
						ivintLargoArchivo = (int)ios.Length;
						abytComp = new byte[ivintLargoArchivo];
						ios.Read(abytComp, 0, ivintLargoArchivo);
						ios.Close();
						rivobs = System.IO.Path.GetExtension(ivtmp).Substring(1);
					}
					else
					{
						throw new System.Exception("GetPropDeObjeto -> EXCEL FILE NOT FOUND (vio.GetType() != String)");
					}

					abytDescomp = BrDc.AcedDeflator.Instance.Compress(abytComp, 0, ivintLargoArchivo, BrDc.AcedCompressionLevel.Maximum, 0, 0);
					string ivstr1 = System.Convert.ToBase64String(abytDescomp);

					// A preview image is rendered from the same file, saved to a temporary file,
					// read back and deleted, so the value can be shown without opening the
					// spreadsheet.
					ioimg = UiBr.AuxXls.ioImgDeXls(ivtmp);
					ivtmp = System.IO.Path.GetTempFileName();
					ioimg.Save(ivtmp);

					ios = new System.IO.FileStream(ivtmp, System.IO.FileMode.Open);
					ivintLargoArchivo = (int)ios.Length;
					abytComp = new byte[ivintLargoArchivo];
					ios.Read(abytComp, 0, ivintLargoArchivo);
					ios.Close();
					System.IO.File.Delete(ivtmp);

					abytDescomp = BrDc.AcedDeflator.Instance.Compress(abytComp, 0, ivintLargoArchivo, BrDc.AcedCompressionLevel.Maximum, 0, 0);
					string ivstr2 = System.Convert.ToBase64String(abytDescomp);
					// The two parts are joined with a single space, which is the layout
					// GetObjetoDeProp and GetImgDePropExcel split on.
					rivrtf = ivstr1 + " " + ivstr2;
					break;
				case eTipoDatoEmbebido.Tabla:
					if (vio.GetType().Name == "DataTable")
					{
						// The table is written as XML with its schema, then the stream is rewound
						// and copied into a byte array of its full length.
						System.IO.MemoryStream ioms = new System.IO.MemoryStream();
						(vio as System.Data.DataTable).WriteXml(ioms, XmlWriteMode.WriteSchema);
						ivintLargoArchivo = (int)ioms.Length;
						abytComp = new byte[ivintLargoArchivo];
						ioms.Position = 0;
						ioms.Read(abytComp, 0, ivintLargoArchivo);
						ioms.Close();
					}
					abytDescomp = BrDc.AcedDeflator.Instance.Compress(abytComp, 0, ivintLargoArchivo, BrDc.AcedCompressionLevel.Maximum, 0, 0);
					rivobs = "[TBL]";
					rivrtf = System.Convert.ToBase64String(abytDescomp);
					break;
			}

		}

		/// <summary>
		/// Inverse of ivstrDescomprimida: the text is encoded as ASCII, compressed with
		/// AcedDeflator at Maximum level and Base64-encoded. Null or empty input gives an empty
		/// string, which ivstrDescomprimida maps back to an empty string.
		/// </summary>
		public static string ivstrComprimida(string vivstrDescomprimida)
		{
			if (string.IsNullOrEmpty(vivstrDescomprimida)) return "";
			System.Text.ASCIIEncoding ioEncoding = new System.Text.ASCIIEncoding();
			byte[] aiostr = ioEncoding.GetBytes(vivstrDescomprimida);
			byte[] abytComp = BrDc.AcedDeflator.Instance.Compress(aiostr, 0, aiostr.Length, BrDc.AcedCompressionLevel.Maximum, 0, 0);
			return System.Convert.ToBase64String(abytComp);
		}

		/// <summary>
		/// Decodes a compressed Base64 payload to raw bytes. When the string is longer than two
		/// characters, one pair of surrounding square brackets is removed first, so "[xyz]" is
		/// decoded as "xyz".
		/// </summary>
		public static byte[] avbytDeStringComprimida(string vivstrComprimida)
		{
			string ivstrOrig = vivstrComprimida;
			if (ivstrOrig.Length > 2)
			{
				if (ivstrOrig[0] == '[' && ivstrOrig[ivstrOrig.Length - 1] == ']')
				{
					ivstrOrig = ivstrOrig.Substring(1, ivstrOrig.Length - 2);
				}
			}
			byte[] abytComp = System.Convert.FromBase64String(ivstrOrig);
			return BrDc.AcedInflator.Instance.Decompress(abytComp, 0, 0, 0);
		}

		/// <summary>
		/// Empty input returns an empty string, and otherwise the bytes from
		/// avbytDeStringComprimida are read back as ASCII text.
		/// </summary>
		public static string ivstrDescomprimida(string vivstrComprimida)
		{
			if (string.IsNullOrEmpty(vivstrComprimida)) return "";
			byte[] abytDescomp = avbytDeStringComprimida(vivstrComprimida);
			System.Text.ASCIIEncoding ioEncoding = new System.Text.ASCIIEncoding();
			return ioEncoding.GetString(abytDescomp);
		}
	}

	/// <summary>
	/// Handles the short kinds that fit entirely in one string, using the same stored forms as
	/// AuxLOBs (yyyyMMdd, yyyyMMddHHmmss, "1"/"0"). It also supplies the localised yes/no words and
	/// e-mail validation.
	/// </summary>
	public static class AuxTipoDatoEmbebidoCorto
	{
		/// <summary>
		/// Reads the current thread's culture on each call, so the word follows culture changes.
		/// Spanish, Portuguese and French get their own word, and every other language gets "Yes".
		/// </summary>
		internal static string ivstrSI
		{
			get
			{
				System.Threading.Thread curThread = System.Threading.Thread.CurrentThread;
				CultureInfo curCulture = curThread.CurrentCulture;
				switch (curCulture.TwoLetterISOLanguageName)
				{
					case "es": return "Si";
					case "pt": return "Sim";
					case "fr": return "Oui";
					default: return "Yes";
				}
			}
		}

		/// <summary>
		/// Same lookup as ivstrSI, where Spanish and the fallback both give "No".
		/// </summary>
		internal static string ivstrNO
		{
			get
			{
				Thread curThread = System.Threading.Thread.CurrentThread;
				CultureInfo curCulture = curThread.CurrentCulture;
				switch (curCulture.TwoLetterISOLanguageName)
				{
					case "es": return "No";
					case "pt": return "Não";
					case "fr": return "Non";
					default: return "No";
				}
			}
		}

		/// <summary>
		/// Non-throwing parse of a stored string that returns false instead of raising on empty or
		/// malformed input, with vio left null. Text kinds always succeed, even for null.
		/// </summary>
		public static bool TryGetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto vie, string vivstr, out object vio)
		{
			vio = null;
			switch (vie)
			{
				case eTipoDatoEmbebidoCorto.Texto:
				case eTipoDatoEmbebidoCorto.TextoPassword:
				case eTipoDatoEmbebidoCorto.TextoEMail:
				case eTipoDatoEmbebidoCorto.TextoCodigo:
					vio = vivstr;
					return true;
				case eTipoDatoEmbebidoCorto.NumeroEntero:
					if (string.IsNullOrEmpty(vivstr)) return false;
					int ivint;
					// Integers parse in the current culture, while floating-point values below use
					// the invariant culture with NumberStyles.Float.
					if (int.TryParse(vivstr, out ivint))
					{ vio = ivint; return true; }
					return false;
				case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
					if (string.IsNullOrEmpty(vivstr)) { return false; }
					double ivdbl;
					if (double.TryParse(vivstr, NumberStyles.Float, CultureInfo.InvariantCulture, out ivdbl))
					{ vio = ivdbl; return true; }
					return false;
				case eTipoDatoEmbebidoCorto.Fecha:
					if (string.IsNullOrEmpty(vivstr)) { return false; }
					try
					{ vio = System.DateTime.ParseExact(vivstr, "yyyyMMdd", CultureInfo.InvariantCulture); return true; }
					catch (System.Exception) { return false; }
				case eTipoDatoEmbebidoCorto.FechaHora:
					if (string.IsNullOrEmpty(vivstr)) { return false; }
					// Only the first 12 characters are used, so seconds are dropped. A shorter
					// string makes Substring throw, and the catch turns that into false.
					try
					{ vio = System.DateTime.ParseExact(vivstr.Substring(0, 12), "yyyyMMddHHmm", CultureInfo.InvariantCulture); return true; }
					catch (System.Exception) { return false; }
				case eTipoDatoEmbebidoCorto.SiNo:
					if (string.IsNullOrEmpty(vivstr)) { return false; }
					// Any non-empty value other than "1" gives false and still reports success.
					vio = (vivstr == "1"); return true;
			}
			return false;
		}

		/// <summary>
		/// Throwing counterpart of TryGetObjetoDeDatoEmbebido: empty input returns null, and
		/// malformed input raises the parser's exception.
		/// </summary>
		public static object GetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto vie, string vivstr)
		{
			switch (vie)
			{
				case eTipoDatoEmbebidoCorto.Texto:
				case eTipoDatoEmbebidoCorto.TextoPassword:
				case eTipoDatoEmbebidoCorto.TextoEMail:
				case eTipoDatoEmbebidoCorto.TextoCodigo:
					return vivstr;
				case eTipoDatoEmbebidoCorto.NumeroEntero:
					if (string.IsNullOrEmpty(vivstr)) return null;
					return System.Convert.ToInt32(vivstr);
				case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
					if (string.IsNullOrEmpty(vivstr)) return null;
					return System.Convert.ToDouble(vivstr, CultureInfo.InvariantCulture);
				case eTipoDatoEmbebidoCorto.Fecha:
					if (string.IsNullOrEmpty(vivstr)) return null;
					return System.DateTime.ParseExact(vivstr, "yyyyMMdd", CultureInfo.InvariantCulture);
				case eTipoDatoEmbebidoCorto.FechaHora:
					if (string.IsNullOrEmpty(vivstr)) return null;
					// A string of 12 or more characters is read to the minute from its first 12,
					// so a 14-character value loses its seconds. An 8-character value is a date at
					// midnight, and any other length throws.
					if (vivstr.Length >= 12) return System.DateTime.ParseExact(vivstr.Substring(0, 12), "yyyyMMddHHmm", CultureInfo.InvariantCulture);
					if (vivstr.Length == 8) return System.DateTime.ParseExact(vivstr, "yyyyMMdd", CultureInfo.InvariantCulture);
					throw new System.Exception(string.Format("[{0}] cannot be converted to Date/Time", vivstr));
				case eTipoDatoEmbebidoCorto.SiNo:
					if (string.IsNullOrEmpty(vivstr)) return null;
					return (vivstr == "1");
			}
			return null;
		}

		/// <summary>
		/// Delegates with vivblnErrorAnteFormatoInvalido set to true, so invalid input throws.
		/// </summary>
		public static string GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto vie, string vivstr)
		{
			return GetStrDeDatoEmbebido(vie, vivstr, true);
		}

		/// <summary>
		/// Formats a stored string for display in the current culture. Date failures are caught
		/// locally and give an empty string, so the outer catch handles the number conversions. It
		/// rethrows with the kind, the raw value and the original error when the flag is true; when
		/// false it returns the raw input, so NumeroEntero "12a" comes back as "12a".
		/// </summary>
		public static string GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto vie, string vivstr, bool vivblnErrorAnteFormatoInvalido)
		{
			try
			{
				switch (vie)
				{
					case eTipoDatoEmbebidoCorto.Texto:
					case eTipoDatoEmbebidoCorto.TextoEMail:
					case eTipoDatoEmbebidoCorto.TextoCodigo:
						return vivstr;
					case eTipoDatoEmbebidoCorto.TextoPassword:
						// Passwords are masked with a fixed run of asterisks, whatever their
						// length.
						return "*****************";
					case eTipoDatoEmbebidoCorto.NumeroEntero:
						if (string.IsNullOrEmpty(vivstr)) return "";
						return System.Convert.ToInt32(vivstr).ToString();
					case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
						if (string.IsNullOrEmpty(vivstr)) return "";
						return System.Convert.ToDouble(vivstr, CultureInfo.InvariantCulture).ToString();
					case eTipoDatoEmbebidoCorto.Fecha:
						if (string.IsNullOrEmpty(vivstr)) return "";
						try
						{ return System.DateTime.ParseExact(vivstr, "yyyyMMdd", CultureInfo.InvariantCulture).ToShortDateString(); }
						catch (System.Exception) { return ""; }
					case eTipoDatoEmbebidoCorto.FechaHora:
						if (string.IsNullOrEmpty(vivstr)) return "";
						try
						{
							System.DateTime ioFecha;
							// The length picks the format: 14 or more characters include seconds,
							// 12 or 13 stop at minutes, and shorter strings are a date only.
							// Output with "g" omits seconds in every case.
							if (vivstr.Length >= 14)
								ioFecha = System.DateTime.ParseExact(vivstr, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
							else if (vivstr.Length >= 12)
								ioFecha = System.DateTime.ParseExact(vivstr, "yyyyMMddHHmm", CultureInfo.InvariantCulture);
							else ioFecha = System.DateTime.ParseExact(vivstr, "yyyyMMdd", CultureInfo.InvariantCulture);
							return ioFecha.ToString("g");
						}
						catch (System.Exception) { return ""; }
					case eTipoDatoEmbebidoCorto.SiNo:
						// Empty and "0" show the no word, and any other value, such as "2", shows
						// the yes word.
						if (string.IsNullOrEmpty(vivstr)) return ivstrNO;
						if (vivstr == "0") { return ivstrNO; }
						return ivstrSI;
				}
			}
			catch (System.Exception e)
			{
				if (vivblnErrorAnteFormatoInvalido)
				{
					throw new System.Exception(string.Format("{0} [{1}] {2}", vie.ToString(), vivstr ?? "NULL", e.ToString()));
				}
				else
				{
					return vivstr;
				}
			}
			return null;
		}

		/// <summary>
		/// Converts a typed value into the single stored string that GetObjetoDeDatoEmbebido reads
		/// back. Null gives an empty string.
		/// </summary>
		public static string GetDatoEmbebidoDeObjeto(object vio, eTipoDatoEmbebidoCorto vie)
		{
			if (vio == null) return "";

			switch (vie)
			{
				case eTipoDatoEmbebidoCorto.Texto:
				case eTipoDatoEmbebidoCorto.TextoPassword:
				case eTipoDatoEmbebidoCorto.TextoEMail:
				case eTipoDatoEmbebidoCorto.TextoCodigo:
					return vio.ToString();
				case eTipoDatoEmbebidoCorto.NumeroEntero:
					int ivint;
					if (int.TryParse(vio.ToString(), out ivint))
					{
						return ivint.ToString();
					}
					return "";
				case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
					double ivdbl;
					if (double.TryParse(vio.ToString(), out ivdbl))
					{
						return ivdbl.ToString().Replace(",", ".");
					}
					return "";
				case eTipoDatoEmbebidoCorto.Fecha:
					if (vio.GetType().Name != "DateTime")
					{
						System.DateTime ioDate;
						if (System.DateTime.TryParse(vio.ToString(), out ioDate))
						{ return ioDate.ToString("yyyyMMdd"); }
						// When culture parsing fails, slashes are inserted into compact strings
						// before a second try: 8 characters split 2/2/4, 6 split 2/2/2 and 4 split
						// 2/2, so "123456" becomes "12/34/56".
						string ivstrDate = vio.ToString().Trim();

						if (ivstrDate.Length == 8)
						{
							ivstrDate = ivstrDate.Substring(0, 2) + "/" + ivstrDate.Substring(2, 2) + "/" + ivstrDate.Substring(4, 4);
						}
						else if (ivstrDate.Length == 6)
						{
							ivstrDate = ivstrDate.Substring(0, 2) + "/" + ivstrDate.Substring(2, 2) + "/" + ivstrDate.Substring(4, 2);
						}
						else if (ivstrDate.Length == 4)
						{
							ivstrDate = ivstrDate.Substring(0, 2) + "/" + ivstrDate.Substring(2, 2);
						}

						if (System.DateTime.TryParse(ivstrDate, out ioDate))
						{ return ioDate.ToString("yyyyMMdd"); }
						return "";
					}
					return ((System.DateTime)vio).ToString("yyyyMMdd");
				case eTipoDatoEmbebidoCorto.FechaHora:
					if (vio.GetType().Name != "DateTime")
					{
						System.DateTime iod;
						if (System.DateTime.TryParse(vio.ToString(), out iod))
						{ return iod.ToString("yyyyMMddHHmmss"); }
						// Fallback for text with separate date and time pieces. A piece containing
						// "/" supplies year, month and day, and a piece containing ":" supplies
						// hour, minute and second. If either kind of piece fails to parse, the
						// result is empty.
						string[] avstr = vio.ToString().Split(' ');
						if (avstr.Length > 1)
						{
							int ivintAno = 0;
							int ivintMes = 0;
							int ivintDia = 0;
							int ivintHr = 0;
							int ivintMin = 0;
							int ivintSeg = 0;
							foreach (string ivstr in avstr)
							{
								if (ivstr.Contains("/"))
								{
									if (!System.DateTime.TryParse(ivstr, out iod))
									{ return ""; }
									ivintAno = iod.Year;
									ivintMes = iod.Month;
									ivintDia = iod.Day;
								}
								if (ivstr.Contains(":"))
								{
									if (!System.DateTime.TryParse(ivstr, out iod))
									{ return ""; }
									ivintHr = iod.Hour;
									ivintMin = iod.Minute;
									ivintSeg = iod.Second;
								}
							}
							return (new System.DateTime(ivintAno, ivintMes, ivintDia, ivintHr, ivintMin, ivintSeg).ToString("yyyyMMddHHmmss"));
						}
						return "";
					}
					return ((System.DateTime)vio).ToString("yyyyMMddHHmmss");
				case eTipoDatoEmbebidoCorto.SiNo:
					if (vio.GetType().Name != "Boolean")
					{
						if (vio.ToString().ToUpper() == ivstrSI.ToUpper()) return "1";
						else return "0";
					}
					return ((bool)vio) ? "1" : "0";
			}
			return "";
		}

		public static bool IsEMailSendable(string vivnomEMails)
		{
			if (string.IsNullOrEmpty(vivnomEMails)) return false;
			string[] avivEMail = vivnomEMails.Split(';');
			try
			{
				for (int ivindiceEMail = 0; ivindiceEMail < avivEMail.Length; ++ivindiceEMail)
				{
					if (!string.IsNullOrWhiteSpace(avivEMail[ivindiceEMail]))
					{
						MailAddress ioEMail = new System.Net.Mail.MailAddress(avivEMail[ivindiceEMail]);
					}
				}
			}
			catch (System.FormatException)
			{ return false; }
			return true;
		}

		/// <summary>
		/// Maps the six kinds shared by both enums, and any other kind, such as TextoRico, Grafico,
		/// Excel or Tabla, throws InvalidCastException.
		/// </summary>
		public static eTipoDatoEmbebidoCorto eTipoDatoEmbebidoCortoDeeTipoDatoEmbebido(eTipoDatoEmbebido vie)
		{
			switch (vie)
			{
				case eTipoDatoEmbebido.Texto: return eTipoDatoEmbebidoCorto.Texto;
				case eTipoDatoEmbebido.SiNo: return eTipoDatoEmbebidoCorto.SiNo;
				case eTipoDatoEmbebido.NumeroPuntoFlotante: return eTipoDatoEmbebidoCorto.NumeroPuntoFlotante;
				case eTipoDatoEmbebido.NumeroEntero: return eTipoDatoEmbebidoCorto.NumeroEntero;
				case eTipoDatoEmbebido.FechaHora: return eTipoDatoEmbebidoCorto.FechaHora;
				case eTipoDatoEmbebido.Fecha: return eTipoDatoEmbebidoCorto.Fecha;
				default:
					throw new System.InvalidCastException("Type [" + vie.ToString() + "] cannot be converted to [eTipoDatoEmbebidoCorto]");
			}
		}
	}
}
