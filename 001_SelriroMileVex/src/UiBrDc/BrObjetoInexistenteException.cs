/*
 * Exception holding the user code and action time next to its message, with both values carried
 * through serialization. Named entries are added in GetObjectData and restored in the
 * serialization constructor.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Selriro.MileVex.UiBrDc
{
    [Serializable]
    public class BrObjetoInexistenteException : Exception, ISerializable
    {
        private string mivcodUsua;
        private DateTime mivdtmAccion;

        /// <summary>
        /// These message-only constructors leave the user code null and the timestamp at
        /// DateTime.MinValue, so callers reading ivcodUsua must allow for null.
        /// </summary>
        public BrObjetoInexistenteException() { }
        public BrObjetoInexistenteException(string vivobsMessage) : base(vivobsMessage) { }
        public BrObjetoInexistenteException(string vivobsMessage, Exception vioException) : base(vivobsMessage, vioException) { }
        public string ivcodUsua { get { return mivcodUsua; } }
        public DateTime ivdtmAccion { get { return mivdtmAccion; } }

        public BrObjetoInexistenteException(SerializationInfo vioInfo, StreamingContext vioContext) : base(vioInfo, vioContext)
        {
            mivcodUsua  = vioInfo.GetString("ivcodUsua");
            mivdtmAccion = vioInfo.GetDateTime("ivdtmAccion"); 
        }
        /// <summary>
        /// This explicit interface implementation adds the two fields under the names the
        /// serialization constructor reads. It then lets the base class add the message and inner
        /// exception.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo vioInfo, StreamingContext vioContext)
        {
            vioInfo.AddValue("ivcodUsua", mivcodUsua);
            vioInfo.AddValue("ivdtmAccion",mivdtmAccion);
            base.GetObjectData(vioInfo, vioContext);
        }
        public BrObjetoInexistenteException(string vivcodUsua,DateTime vivdtmAccion) : base(vivcodUsua+"~"+vivdtmAccion)
        {
            mivcodUsua = vivcodUsua;
            mivdtmAccion = vivdtmAccion;
        }
    }
}
