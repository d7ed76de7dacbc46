/*
 * Checks a GeoReferenceBase before use, returning an error message when its name is null or empty
 * and String.Empty when it passes.
 */
using System;
using CalviNor.GeographicFeatures.Domain;
using System.Collections.Generic;

namespace CalviNor.GeographicFeatures.Business
{
    public static class ObjectValidator
    {
       
       public static string ValidateGeoReferenceBase(GeoReferenceBase geoRef, IList<GeoReferenceBase> geoReferenceBases)
        {
            if (string.IsNullOrEmpty(geoRef.Name)) return "No name given";

            return String.Empty;
            
        }
    }
}
