using System;

namespace Welvidor.RevitCommonUtils {

    /// <summary>
    ///   Tuote-avain.
    ///   Tuote-avaimen perustuvat toiminnot:
    ///   - MagiCAD Extension System: Add to project
    ///   - Native Revit: Binding
    ///   - MagiCAD Extension System: Search property
    ///</summary>
    public class CQbProductKey {

        private string mId;
        private int mPartClassId;

        /// <summary>
        ///   Luo avain, joka toimii MagiCAD Extension System:n hakuperusteena.
        /// </summary>
        /// <param name="id">Tuote-avainarvo</param>
        /// <param name="pcId">Hakuluokka</param>
        public CQbProductKey( string id, int pcId ) {

            // Null and empty values both throw ArgumentNullException, so a key built through this
            // constructor always starts with a non-empty value.
            if ( string.IsNullOrEmpty( id ) )
                throw new ArgumentNullException( "id" );

            this.id = id;
            partClassId = pcId;
        }

        public CQbProductKey() {

            // The default key has an empty value, which the other constructor would reject.
            id = string.Empty;
            // -1 means no search class.
            partClassId = -1;
        }


        /// <summary>
        ///   Avainarvo.
        /// </summary>
        public string id {
            get {
                return mId;
            }
            set {
                // The setter does no check, so the non-empty rule holds only at construction.
                mId = value;
            }
        }


        /// <summary>
        ///   MagiCAD Extension System:n hakuluokan ID.
        /// </summary>
        public int partClassId {
            get {
                return mPartClassId;
            }
            set {
                mPartClassId = value;
            }
        }
    }
}
