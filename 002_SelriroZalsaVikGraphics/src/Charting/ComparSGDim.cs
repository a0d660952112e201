using System.Collections.Generic;
using System.Linq;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Resources;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// Un juego de datos dentro de un gráfico ComparSG
	/// </summary>
	public sealed class ComparSGDim : ICyladorDVTag
	{
		/// <summary>
		/// Libera la información de rendering de valores basada en el enum pasado, y retorna la cabecera de dicha información separada por comas
		/// </summary>
		/// <param name="vieComparInfoRender">Enumerador de la info de rendering de los valores</param>
		public static string[] avnomInfoRetornadaEnAvvals(eComparInfoRender vieComparInfoRender)
		{
			// Returns one caption per value, in the same order as avvals gives them for the same
			// option, so headings and values line up by index. An option not listed yields an
			// empty array.
			List<string> lvstrLs = new List<string>();
			switch (vieComparInfoRender)
			{
				case eComparInfoRender.Promedio:
					lvstrLs.Add(GlosarioToolsUi.UiBr_Promedio);
					break;
				case eComparInfoRender.MasMenos3s:
					lvstrLs.Add(FenteTro.eComparInfoRender_PromedioMenos3s);
					lvstrLs.Add(FenteTro.eComparInfoRender_PromedioMas3s);
					break;
				case eComparInfoRender.MaxMin:
					lvstrLs.Add(FenteTro.eComparInfoRender_Minimo);
					lvstrLs.Add(FenteTro.eComparInfoRender_Maximo);
					break;
				case eComparInfoRender.PromedioMasMenos3s:
					lvstrLs.Add(FenteTro.eComparInfoRender_PromedioMenos3s);
					lvstrLs.Add(GlosarioToolsUi.UiBr_Promedio);
					lvstrLs.Add(FenteTro.eComparInfoRender_PromedioMas3s);
					break;
				case eComparInfoRender.PromedioMaxMin:
					lvstrLs.Add(FenteTro.eComparInfoRender_Minimo);
					lvstrLs.Add(GlosarioToolsUi.UiBr_Promedio);
					lvstrLs.Add(FenteTro.eComparInfoRender_Maximo);
					break;
			}
			return lvstrLs.ToArray();
		}

		/// <summary>
		/// Parent chart and data dimension are fixed at construction and never change for this
		/// object; the constructor is internal, so only this assembly creates dimensions.
		/// </summary>
		ComparSG mioComparSGPadre = null;
		IDSDim mioDSDim = null;

		internal ComparSGDim(ComparSG vioSGPadre, IDSDim vioDSDim)
		{
			mioComparSGPadre = vioSGPadre;
			mioDSDim = vioDSDim;
		}

		/// <summary>
		/// Aquí se registra la información del DSDim. (Numero de observaciones, mínimo, máximo, valor medio y desviación estándar)
		/// </summary>
		/// <param name="vivnumObs">Numero de observaciones</param>
		/// <param name="vivvalMin">Valor mínimo</param>
		/// <param name="vivvalMax">Valor máximo</param>
		/// <param name="vivvalXm">Valor medio</param>
		/// <param name="vivvalS">desviación estándar</param>
		public void RegistrarInfo(int vivnumObs, double vivvalMin, double vivvalMax, double vivvalXm, double vivvalS)
		{
			// Values are stored as given, without checking that min does not exceed max or that
			// the count is positive; callers supply consistent statistics.
			mivnumObs = vivnumObs;
			mivvalMin = vivvalMin;
			mivvalMax = vivvalMax;
			mivvalXm = vivvalXm;
			mivvalS = vivvalS;
		}

		int mivnumObs;
		/// <summary>
		/// Numero de observaciones
		/// </summary>
		public int ivnumObs { get { return mivnumObs; } set { mivnumObs = value; } }
		object mioTag = null;
		/// <summary>
		/// Etiqueta del usuario asociada al ComparSGDim.
		/// </summary>
		public object ioTag { get { return mioTag; } set { mioTag = value; } }

		double mivvalXm;
		/// <summary>
		/// Promedio
		/// </summary>
		public double ivvalXm { get { return mivvalXm; } set { mivvalXm = value; } }
		double mivvalMin;
		/// <summary>
		/// Valor mínimo
		/// </summary>
		public double ivvalMin { get { return mivvalMin; } set { mivvalMin = value; } }
		double mivvalMax;
		/// <summary>
		/// Valor máximo
		/// </summary>
		public double ivvalMax { get { return mivvalMax; } set { mivvalMax = value; } }
		double mivvalS;
		/// <summary>
		/// Desviación estándar de la muestra
		/// </summary>
		public double ivvalS { get { return mivvalS; } set { mivvalS = value; } }


		/// <summary>
		/// Código del DSDim al que está asociado este ComparSGDim
		/// </summary>
		public string ivcodDSDim { get { return mioDSDim.ivcodDSDim; } }
		/// <summary>
		/// Nombre del DSDim al que está asociado este ComparSGDim
		/// </summary>
		public string ivnomDSDim { get { return mioDSDim.ivnomDSDim; } }

		/// <summary>
		/// DSDim al que está asociado este objeto ComparSGDim
		/// </summary>
		public IDSDim ioDSim { get { return mioDSDim; } }

		/// <summary>
		/// Objeto SG al que pertenece esta dimensión.
		/// </summary>
		public ComparSG ioComparSG { get { return mioComparSGPadre; } }

		/// <summary>
		/// Da array de valores que el objeto va a renderar según Info a renderar (eComparInfoRender) solicitada.
		/// </summary>
		/// <param name="vieComparInfoRender"></param>
		/// <returns></returns>
		public double[] avvals(eComparInfoRender vieComparInfoRender)
		{
			// Order matters: lower bound, then mean, then upper bound, to match the captions built
			// by avnomInfoRetornadaEnAvvals. An option not listed returns an empty array.
			List<double> lvvalLs = new List<double>();
			switch (vieComparInfoRender)
			{
				case eComparInfoRender.Promedio:
					lvvalLs.Add(ivvalXm);
					break;
				case eComparInfoRender.MasMenos3s:
					// Bounds are mean minus and plus three standard deviations, e.g. mean 10 and S
					// 2 give 4 and 16. With S equal to zero both bounds equal the mean.
					lvvalLs.Add(ivvalXm - 3 * ivvalS);
					lvvalLs.Add(ivvalXm + 3 * ivvalS);
					break;
				case eComparInfoRender.MaxMin:
					lvvalLs.Add(ivvalMin);
					lvvalLs.Add(ivvalMax);
					break;
				case eComparInfoRender.PromedioMasMenos3s:
					lvvalLs.Add(ivvalXm - 3 * ivvalS);
					lvvalLs.Add(ivvalXm);
					lvvalLs.Add(ivvalXm + 3 * ivvalS);
					break;
				case eComparInfoRender.PromedioMaxMin:
					lvvalLs.Add(ivvalMin);
					lvvalLs.Add(ivvalXm);
					lvvalLs.Add(ivvalMax);
					break;
			}
			return lvvalLs.ToArray();
		}


		/// <summary>
		/// Null means not set; the getter then stores and returns the default class "compar".
		/// Setting null again restores the default on the next read.
		/// </summary>
		string mivstrSvgClass;
		/// <summary>
		/// Estilo predefinido en hoja de estilos o personalizdo para renderizado SVG.
		/// Se utiliza siempre, indistintamente del tipo de gráfico.
		/// Si no se asigna este valor se asigna un valor por defecto sin hacer referencia a ninguna hoja de estilo.
		/// </summary>
		public string ivstrSvgClass { get { if (mivstrSvgClass == null) mivstrSvgClass = "compar"; return mivstrSvgClass; } set { mivstrSvgClass = value; } }

		string mivstrSvgId = null;
		/// <summary>
		/// Id de html.
		/// </summary>
		public string ivstrSvgId { get { return mivstrSvgId; } set { mivstrSvgId = value; } }
	}
}
