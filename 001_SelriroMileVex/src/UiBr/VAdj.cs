/*
 * Selection item for one attachment, reading its fields from a VAdjKO and carrying the owning
 * object code and id given by the caller. The attachment uid is its single key, its name is the
 * description, and the string indexer exposes the same fields by property name.
 */
using System;
using System.Linq;
using System.Text;
using Selriro.MileVex.BrDc;



namespace Selriro.MileVex.UiBr
{
    [Serializable()]
    public sealed class VAdj : IVSelItem
    {
        private VAdjKO mioVKO;
        private string mivcodObj = null;
        private string mivcodId = null;

        public VAdj(VAdjKO vioKO, string vivcodObj, string vivcodId)
        {
            mioVKO = vioKO;
            mivcodObj = vivcodObj;
            mivcodId = vivcodId;
        }

        /// <summary>
        /// Empty string rather than null, unlike SelItemGenerico and VTexto, which return null.
        /// </summary>
        public string ivcodLng
        {
            get
            {
                return "";
            }
        }
        public short ieEstado
        {
            get { return -1; }
        }

        /// <summary>
        /// The description is just the attachment name.
        /// </summary>
        public string ivstrDescripcion
        {
            get
            {
                StringBuilder lsb = new StringBuilder();
                lsb.Append(mioVKO.ivnomAdj);
                return lsb.ToString(); ;
            }
        }


        /// <summary>
        /// The key is the uid alone, matching the single name in avstrKeyNames.
        /// </summary>
        public object[] aoKeys
        {
            get
            {
                return new object[] { mioVKO.ivuidAdj };
            }
        }
        public string[] avstrKeyNames
        {
            get
            {
                return new string[] { "ivuidAdj" };
            }
        }
        /// <summary>
        /// Names match the property names; number, date and boolean values come back boxed, and any
        /// other name gives null rather than an error.
        /// </summary>
        public object this[string vivcodFld]
        {
            get
            {
                switch (vivcodFld)
                {
                    case "ivnomAdj":
                        return ivnomAdj;
                    case "ivnroAdj":
                        return ivnroAdj;
                    case "ivuidAdj":
                        return ivuidAdj;
                    case "ivcodUsua":
                        return ivcodUsua;
                    case "ivnomExtension":
                        return ivnomExtension;
                    case "ivdtuAdj":
                        return ivdtuAdj;
                    case "ivblnAttachEnEmail":
                        return ivblnAttachEnEmail;
                    default:
                        return null;
                }
            }
        }


        /// <summary>
        /// Object code and id come only from the constructor; they are not part of the key or the
        /// indexer.
        /// </summary>
        public string ivcodObj
        {
            get
            {
                return mivcodObj;
            }
        }


        public string ivcodId
        {
            get
            {
                return mivcodId;
            }
        }


        public string ivnomAdj
        {
            get
            {
                return mioVKO.ivnomAdj;
            }
        }


        public short ivnroAdj
        {
            get
            {
                return mioVKO.ivnroAdj;
            }
        }


        public string ivuidAdj
        {
            get
            {
                return mioVKO.ivuidAdj;
            }
        }


        public string ivcodUsua
        {
            get
            {
                return mioVKO.ivcodUsua;
            }
        }


        public string ivnomExtension
        {
            get
            {
                return mioVKO.ivnomExtension;
            }
        }


        public DateTime ivdtuAdj
        {
            get
            {
                return mioVKO.ivdtuAdj;
            }
        }


        public bool ivblnAttachEnEmail
        {
            get
            {
                return mioVKO.ivblnAttachEnEmail;
            }
        }
    }
}
