using Selriro.MileVex;
using Selriro.ZalsaVik.Wpf;
using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Selriro.Cylador.SpacPrj
{
	[DataContract]
	public class PrjItemStyle
	{
		private string mivcodSchemaYVersion;
		[DataMember]
		public	string ivcodSchemaYVersion
		{
			get
			{
				return mivcodSchemaYVersion;
			}
			set
			{
				// The stored code is whatever the new ColorSchema reports as ivcodSchema, which
				// may differ from the string given.
				AsignarSchema(new ColorSchema(value));
			}
		}
		Prj mioPrj = null;
		private string mivstrUriImg;
					[DataMember]
		public	string ivstrUriImg
		{
			get
			{
				return mivstrUriImg;
			}
			set
			{
				mivstrUriImg = value;
				mioImg = null;
			}
		}
		ImageSource mioImg = null;
		[XmlIgnore]
		public  ImageSource ioImg
		{
			get
			{
				if (mioImg == null)
				{
					if (string.IsNullOrEmpty(mivstrUriImg))
						return null;
					if (ivstrUriImg.ToLower().Contains("pack://application:"))
					{
						return ImgAux.ioImgFromUri(ivstrUriImg, mivcodSchemaYVersion);
					}
					mioImg = mioPrj.ioImgDeUid(ivstrUriImg);
				}
				return mioImg;
			}
			internal set
			{
				mioImg = value;
			}
		}
		internal void AsignarPrj(Prj vioPrj)
		{
			mioPrj = vioPrj;
		}
		public PrjItemStyle()
		{
		}
		public PrjItemStyle( bool vivblnCargarDefaults )
		{
			AsignarSchema(ColorSchema.Instancia);
		}
		public void AsignarSchema(ColorSchema vioColorSchema)
		{	
			mivcodSchemaYVersion = vioColorSchema.ivcodSchema;
		}
	}
}
