/*
 * Wraps a VersionKIORev record for one version reviewer and keeps its new, modified, reviewed and
 * deleted flags in step. Changing the reviewed or deleted state marks the record modified, and
 * MarcarObjetoSalvado clears the new and modified flags once the record has been stored. The
 * record is held by reference, so ioKIO and the properties read and write the same data.
 */
using Selriro.MileVex.BrDc;
using System;



namespace Selriro.MileVex.UiBr
{
    public class RevisorVersion : IRevisorVersion
    {
        private VersionKIORev mioKIO = null;
        /// <summary>
        /// A reviewer created here starts new and modified, not reviewed and not deleted; the type
        /// enum is stored as a short and cast back by ieTipoRevisorVersion.
        /// </summary>
        public RevisorVersion(short vivnroRevisor, UiBrDc.eTipoRevisorVersion vieTipoRevisorVersion, string vivcodRevisor, string vivnomRevisor)
        {
            mioKIO = new VersionKIORev();
            mioKIO.ivnroRevisor = vivnroRevisor;
            mioKIO.ieTipoRevisor = (short)vieTipoRevisorVersion;
            mioKIO.ivcodRevisor = vivcodRevisor;
            mioKIO.ivnomRevisor = vivnomRevisor;
            mioKIO.ivblnRevisado = false;
            mioKIO.ivblnNuevo = true;
            mioKIO.ivblnModificado = true;
            mioKIO.ivblnBorrado = false;
        }

        /// <summary>
        /// Adopts an existing record as is, keeping whatever flags it already carries.
        /// </summary>
        public RevisorVersion(VersionKIORev vioKIO)
        {
            mioKIO = vioKIO;
        }

        public void MarcarObjetoSalvado()
        {
            mioKIO.ivblnNuevo = false;
            mioKIO.ivblnModificado = false;
        }

        public VersionKIORev ioKIO
        {
            get
            {
                return mioKIO;
            }
        }

        public short ivnroRevisor
        {
            get
            {
                return mioKIO.ivnroRevisor;
            }
        }


        public UiBrDc.eTipoRevisorVersion ieTipoRevisorVersion
        {
            get
            {
                return (UiBrDc.eTipoRevisorVersion)mioKIO.ieTipoRevisor;
            }
        }


        public string ivcodRevisor
        {
            get
            {
                return mioKIO.ivcodRevisor;
            }
        }


        public string ivnomRevisor
        {
            get
            {
                return mioKIO.ivnomRevisor;
            }
        }


        public bool ivblnRevisado
        {
            get
            {
                return mioKIO.ivblnRevisado;
            }
            // Stamps the local time on every assignment, even when the value does not change, and
            // flags the record as modified.
            set
            {
                mioKIO.ivblnRevisado = value;
                mioKIO.ivdtmRevisado = DateTime.Now;
                mioKIO.ivblnModificado = true;
            }
        }


        public DateTime ivdtmRevisado
        {
            get
            {
                return mioKIO.ivdtmRevisado;
            }
        }


        public bool ivblnNuevo
        {
            get
            {
                return mioKIO.ivblnNuevo;
            }
        }


        public bool ivblnModificado
        {
            get
            {
                return mioKIO.ivblnModificado;
            }
        }


        public bool ivblnBorrado
        {
            get
            {
                return mioKIO.ivblnBorrado;
            }
            // Marks the record modified without touching its new flag.
            set
            {
                mioKIO.ivblnBorrado = value;
                mioKIO.ivblnModificado = true;
            }
        }
    }
}
