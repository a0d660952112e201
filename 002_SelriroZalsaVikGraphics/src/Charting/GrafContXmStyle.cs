/*
 * Holds chart styling as a schema code and an Espe line color, both serialized. Setting the code
 * runs through AsignarSchema, which also resets the color. The line pen is built lazily from the
 * color and cached; color or schema changes drop the cache.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Windows;
using System.Xml.Serialization;
using Selriro.ZalsaVik.Wpf;



namespace Selriro.ZalsaVik.Graphics.Charting
{
		[DataContract]
		public class GrafContXmStyle : IGrafContXmStyle
		{
				private String mivcodSchema;
				[DataMember]
				public String ivcodSchema
				{
						get { return mivcodSchema; }
						set
						{
								// Null or empty stores an empty code; any other value is wrapped
								// in a ColorSchema and that schema's code is stored.
								if (String.IsNullOrEmpty(value)) AsignarSchema(null);
								else AsignarSchema(new ColorSchema(value));
						}
				}
				private Color mioClrLineasEspe;
				public Color ioClrLineasEspe
				{
						get { return mioClrLineasEspe; }
						set
						{
								mioClrLineasEspe = value;
								// Clearing the cached pen makes the next read rebuild it with this
								// color.
								mioPenLineasEspe = null;
						}
				}
				/// <summary>
				/// The color is serialized as a string through SerializationHelper; the setter goes
				/// through ioClrLineasEspe, so it also clears the pen cache.
				/// </summary>
				[DataMember]
				private String ivstrClrLineasEspe
				{
						get { return SerializationHelper.ColorSerializado(ioClrLineasEspe); }
						set { ioClrLineasEspe = SerializationHelper.ColorDeSerializado(value); }
				}


				private Pen mioPenLineasEspe = null;
				public Pen ioPenLineasEspe
				{
						get
						{
								if (mioPenLineasEspe == null)
								{

										// The pen is 2.0 wide and dashed, then frozen so the
										// cached instance can't be modified.
										mioPenLineasEspe = new Pen(new SolidColorBrush(ioClrLineasEspe), 2.0d);
										mioPenLineasEspe.DashStyle = DashStyles.Dash;
										mioPenLineasEspe.Freeze();
								}
								return mioPenLineasEspe;
						}
						set
						{
								mioPenLineasEspe = value;

						}
				}

				

				#region "Constructores"
				public GrafContXmStyle()
				{

				}

				public GrafContXmStyle(bool vivblnCargarDefaults)
				{
						AsignarSchema(null);
				}

				public void AsignarSchema(ColorSchema vioColorSchema)
				{
						// The color is always reset to red here, whatever schema is passed.
						mioClrLineasEspe = System.Windows.Media.Colors.Red;
						mioPenLineasEspe = null;

						if (vioColorSchema == null) this.mivcodSchema = "";
						else this.mivcodSchema = vioColorSchema.ivcodSchema;
				}

				#endregion

		}

}
