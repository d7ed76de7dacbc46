/*
 * Audit fields an entity exposes; DALBase treats a non-null DeletedTimestamp as deleted and
 * filters such entities from lookups.
 */
using System;
namespace PT.FrameworkIntegration.DAL
{
    public interface IAuditable
    {
        Nullable<DateTime> CreatedTimestamp { get; set; }
        Nullable<DateTime> ModifiedTimestamp { get; set; }
        Nullable<DateTime> DeletedTimestamp { get; set; }
        string CreatedUser { get; set; }
        string ModifiedUser { get; set; }
        string DeletedUser { get; set; }
        bool IsSoftDeletable
        {
            get;
        }
    }
}
