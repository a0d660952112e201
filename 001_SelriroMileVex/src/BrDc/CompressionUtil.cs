/*
 * Turns a string-keyed dictionary into Base64 text and back again. ivstrDeDictionary serializes
 * with BinaryFormatter, compresses with AcedDeflator and encodes as Base64; coDictionaryDeStr
 * decodes, inflates and deserializes through the filters' binder. Every stored value must be
 * binary-serializable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Selriro.MileVex.BrDc
{
    public static class CompressionUtil
    {
        /// <summary>
        /// The returned text carries the compressed serialized bytes, so the dictionary can travel
        /// as a plain string.
        /// </summary>
        public static String  ivstrDeDictionary(Dictionary<String, Object> vcoInfo)
        {
            
            MemoryStream vcoIn=new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(vcoIn, vcoInfo);
            byte[] vbytRetorno=vcoIn.ToArray();
            byte[] vbytComprimido;
            AcedDeflator vcoDef = new AcedDeflator();
            vbytComprimido = vcoDef.Compress(vbytRetorno, 0, vbytRetorno.Length, AcedCompressionLevel.Normal, 0, 0);
            return Convert.ToBase64String(vbytComprimido);
        }

        /// <summary>
        /// Expects the output of ivstrDeDictionary. Invalid Base64 throws FormatException before
        /// inflating, and a payload whose root is not this dictionary type fails at the cast.
        /// </summary>
        public static Dictionary<String, Object> coDictionaryDeStr(String vivstr)
        {
            byte[] vbyt;
            byte[] vbytInfo=Convert.FromBase64String(vivstr);
            AcedInflator vcoInflator = new AcedInflator();
            vbyt = vcoInflator.Decompress(vbytInfo, 0, 0, 0);
            Dictionary<String, Object> coRetorno;
            MemoryStream vcoIn = new MemoryStream(vbyt);
            BinaryFormatter formatter = new BinaryFormatter();
            // Received data may instantiate only the types that the filters' binder allows.
            formatter.Binder = new Selriro.MileVex.UiBr.Flts.FltsSerializationBinder();
            coRetorno= (Dictionary<String, Object>) formatter.Deserialize(vcoIn);        
            return coRetorno;
        }
    }
}
