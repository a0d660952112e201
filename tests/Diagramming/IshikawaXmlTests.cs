using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Selriro.ZalsaVik.Graphics.Diagramming;
using Xunit;

namespace Selriro.Tests.Diagramming
{
    public class IshikawaXmlTests
    {
        // A .SpacCE file nests each branch's preferences inside IshiRamaView elements; reading
        // finds them by the serializer's root name, as IshiRamaView.XmlRead does.
        [Fact]
        public void BranchPlacementAndCauseTypeSurviveTheFileRoundTrip()
        {
            XmlSerializer loSer = new XmlSerializer(typeof(IshiRamaViewPref));
            XmlSerializerNamespaces loNs = new XmlSerializerNamespaces();
            loNs.Add("", "");
            StringWriter loSw = new StringWriter();
            using (XmlWriter loXmlW = XmlWriter.Create(loSw))
            {
                loXmlW.WriteStartElement("IshiRamaView");
                loSer.Serialize(loXmlW, new IshiRamaViewPref(true) { ivvalRho = 140.5, ivvalFi = -1.047, ivvalPuntoDeInsercion = 60 }, loNs);
                loXmlW.WriteStartElement("IshiRamaViews");
                loXmlW.WriteStartElement("IshiRamaView");
                loSer.Serialize(loXmlW, new IshiRamaViewPref(true) { ieTipoIshikawaCausa = eTipoIshikawaCausa.Raiz }, loNs);
                loXmlW.WriteEndElement();
                loXmlW.WriteEndElement();
                loXmlW.WriteEndElement();
            }

            XmlReader loXmlR = XmlReader.Create(new StringReader(loSw.ToString()));
            loXmlR.ReadToFollowing("IshiRamaViewPref");
            IshiRamaViewPref loRaiz = (IshiRamaViewPref)loSer.Deserialize(loXmlR);
            loXmlR.ReadToFollowing("IshiRamaViewPref");
            IshiRamaViewPref loHijo = (IshiRamaViewPref)loSer.Deserialize(loXmlR);

            Assert.Equal(new[] { 140.5, -1.047, 60.0 }, new[] { loRaiz.ivvalRho, loRaiz.ivvalFi, loRaiz.ivvalPuntoDeInsercion });
            Assert.Equal(eTipoIshikawaCausa.SinIdentificar, loRaiz.ieTipoIshikawaCausa);
            Assert.Equal(eTipoIshikawaCausa.Raiz, loHijo.ieTipoIshikawaCausa);
        }
    }
}
