/*
 * Contract for sources of GeoReferenceBase objects: all of them, or only those intersecting a
 * geometry.
 */
using GeoAPI.Geometries;
using System.Collections.Generic;

namespace CalviNor.GeographicFeatures.Domain
{
    public interface IGeoReferenceBaseProvider
    {        
        IList<GeoReferenceBase> GetAll();
        IList<GeoReferenceBase> GetAllInEnvelope(IGeometry envelope);
    }
}
