/*
 * Exception that records a machine name, a connection number and a log ID. The three-argument
 * constructor folds these into a fixed message text. GetObjectData and the serialization
 * constructor carry all three under matching names, so they survive serialization along with the
 * base message.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Selriro.MileVex.UiBrDc
{
    [Serializable]
    public class DcException : Exception, ISerializable
    {
        private string mivnomLogID;
        private string mivnomMachineName;
        /// <summary>
        /// This field stays 0 when one of the message-only constructors is used, as do the null
        /// string fields.
        /// </summary>
        private int mivnroCnn;

        public DcException() { }
        public DcException(string vivobsMessage) : base(vivobsMessage) { }
        public DcException(string vivobsMessage, Exception vioException) : base(vivobsMessage, vioException) { }
        public string ivnomLogID { get { return mivnomLogID; } }
        public string ivnomMachineName { get { return mivnomMachineName; } }
        public int ivnroCnn { get { return mivnroCnn; } }

        /// <summary>
        /// Each key here must match one written in GetObjectData, or the Get call throws.
        /// </summary>
        public DcException(SerializationInfo vioInfo, StreamingContext vioContext) : base(vioInfo, vioContext)
        {
            mivnomLogID = vioInfo.GetString("ivnomLogID");
            mivnroCnn   = vioInfo.GetInt32("ivnroCnn");
            mivnomMachineName = vioInfo.GetString("ivnomMachineName");
        }
        void ISerializable.GetObjectData(SerializationInfo vioInfo, StreamingContext vioContext)
        {
            vioInfo.AddValue("ivnomLogID", mivnomLogID);
            vioInfo.AddValue("ivnroCnn",mivnroCnn);
            vioInfo.AddValue("ivnomMachineName", mivnomMachineName);
            base.GetObjectData(vioInfo, vioContext);
        }
        /// <summary>
        /// The message has the form "DcException [machine][connection] ID: logid". For example,
        /// machine "HOST", connection 3 and ID "L9" give "DcException [HOST][3] ID: L9".
        /// </summary>
        public DcException(string vivnomMachineName, int vivnroCnn, string vivnomLogID) : base("DcException [" + vivnomMachineName + "][" + vivnroCnn + "] ID: " + vivnomLogID)
        {
            mivnomLogID = vivnomLogID;
            mivnomMachineName = vivnomMachineName;
            mivnroCnn = vivnroCnn;
        }
    }
}
