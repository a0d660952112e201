/*
 * Serializable data group that keeps a list of top-level PirSegmentInfo entries, two dictionaries
 * of named values, a name with an optional abbreviation, a numeric id and an active flag. Entries
 * passed to the constructor or to AddChild have their parent set to null, so each entry in this
 * list is a root. Changing the id or the active flag first raises
 * ivnumIdDataGrupOActivacionChanged and then PropertyChanged. Setting the full name raises neither
 * event. The depth is the largest depth reported by any root entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selriro.MileVex.UiBrDc.Stat;

using System.Runtime.Serialization;
using System.ComponentModel;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract()]
    public class PirSegmentSet : INotifyPropertyChanged, IDataGrup
    {
        #region atributos

        [DataMember]
        Dictionary<string, double> mcvvals = new Dictionary<string, double>();

        [DataMember]
        Dictionary<string, object> mcos = new Dictionary<string, object>();

        [DataMember]
        private string mivnomDataGrup = null;
        [DataMember]
        private string mivnomAbreviado = null;
        [DataMember]
        private int mivnumIdDataGrup = 1;
        [DataMember]
        private bool mivblnActivo = true;

        /// <summary>
        /// PirSegmentInfo de los descendientes
        /// </summary>
        [DataMember]
        private List<PirSegmentInfo> mcoPirSegmentInfos = new List<PirSegmentInfo>();

        #endregion atributos

        #region creadores

        public PirSegmentSet(List<PirSegmentInfo> vcoPirSegmentInfos)
        {
            // The caller's list object is kept as it is, not copied, so later changes the caller
            // makes to it show up here. A null list throws in the loop below.
            mcoPirSegmentInfos = vcoPirSegmentInfos;
            foreach (PirSegmentInfo lioPirSegmentInfo in vcoPirSegmentInfos)
            {
                lioPirSegmentInfo.ioPirSegmentInfoPadre = null;
            }
        }

        /// <summary>
        /// Constructor por defecto para la serialización
        /// </summary>
        public PirSegmentSet()
        {
        }

        #endregion creadores

        #region propiedades publicas

        public ReadOnlyCollection<PirSegmentInfo> coPirSegmentInfos
        {
            get
            {
                // The read-only wrapper is a view of the list, so it also shows entries added
                // later through AddChild.
                return mcoPirSegmentInfos.AsReadOnly();
            }
        }

        /// <summary>
        /// La coleccion de hijos no tiene acceso "set". Solo AddChild
        /// </summary>
        public void AddChild(PirSegmentInfo vioPirSegmentInfo)
        {
            mcoPirSegmentInfos.Add(vioPirSegmentInfo);
            // The parent is cleared after the entry is added, which marks it as a root of this
            // set.
            vioPirSegmentInfo.ioPirSegmentInfoPadre = null;
        }

        [field: NonSerialized]
        public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;

        public Dictionary<string, double> cvvals
        {
            get
            {
                return mcvvals;
            }
        }

        public Dictionary<string, object> cos
        {
            get
            {
                return mcos;
            }
        }

        public string ivnomDataGrup
        {
            get
            {
                return mivnomDataGrup;
            }
            set
            {
                mivnomDataGrup = value;
            }
        }
        public string ivnomDataGrupAbreviado
        {
            get
            {
                // A null or empty abbreviation falls back to the full name. For example, if the
                // abbreviation is "" and the name is "Total", the result is "Total".
                if (string.IsNullOrEmpty(mivnomAbreviado)) return mivnomDataGrup;
                else return mivnomAbreviado;
            }
            set
            {
                mivnomAbreviado = value;
                // Unlike the id and flag setters, this setter raises PropertyChanged even when the
                // value is unchanged.
                OnPropertyChanged("ivnomDataGrupAbreviado");
            }
        }
        public int ivnumIdDataGrup
        {
            get
            {
                return mivnumIdDataGrup;
            }
            set
            {
                // An unchanged id raises no event.
                if (mivnumIdDataGrup == value) return;
                int lintOldIdDataGrup = mivnumIdDataGrup;
                mivnumIdDataGrup = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    // For example, changing the id from 1 to 3 while the set is active passes
                    // (this, 1, 3, true).
                    ivnumIdDataGrupOActivacionChanged(this, lintOldIdDataGrup, mivnumIdDataGrup, mivblnActivo);
                }
                OnPropertyChanged("ivnumIdDataGrup");
            }
        }
        public bool ivblnActivo
        {
            get
            {
                return mivblnActivo;
            }
            set
            {
                if (mivblnActivo == value) return;
                mivblnActivo = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    // Only the activation changed, so the current id is passed as both old and
                    // new.
                    ivnumIdDataGrupOActivacionChanged(
                        this, mivnumIdDataGrup, mivnumIdDataGrup, mivblnActivo);
                }
                OnPropertyChanged("ivblnActivo");
            }
        }

        /// <summary>
        /// devolvemos la maxima profundidad de todos los hijos 
        /// </summary>
        public int ivnumProfundidad
        {
            get
            {
                int lintProfundidad = 0;
                int lintProfundidadHijo = 0;
                foreach (PirSegmentInfo loPirSegmentInfo in mcoPirSegmentInfos)
                {
                    // Each root is asked for its depth starting at level 1, and the largest answer
                    // is kept. With no roots, the result is 0.
                    lintProfundidadHijo = loPirSegmentInfo.ivnumProfundidad(1);
                    if (lintProfundidadHijo > lintProfundidad) lintProfundidad = lintProfundidadHijo;
                }

                return lintProfundidad;
            }
        }

        #endregion propiedades publicas 

        #region Eventos 
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Eventos
    }
}
