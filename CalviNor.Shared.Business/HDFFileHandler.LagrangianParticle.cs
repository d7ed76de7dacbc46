/*
 * Holds one particle's state as a mutable record: a GeoAPI point for its position, plus double
 * values for volume and one property.
 */
namespace CalviNor.Shared.Business
{
    using GeoAPI.Geometries;

    public static partial class HDFFileHandler
    {
        #region Auxiliar classes

        public partial class LagrangianParticle
        {
            #region Properties

            /// <summary>
            /// Starts as null until assigned, while the two double properties start at zero.
            /// </summary>
            public IPoint ParticlePosition { get; set; }

            public double ParticleVolume { get; set; }

            public double ParticleProperty { get; set; }

            #endregion
        }

        #endregion
    }
}
