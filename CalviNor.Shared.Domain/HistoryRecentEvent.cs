/*
 * Maps one recent-events log line through NHibernate attributes: a database-generated ID, an
 * instant and a description of up to 4000 characters.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// One line of the recent events log.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class HistoryRecentEvent
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual DateTime Instant { get; set; }

        [Property(Length = 4000)]
        public virtual string Description { get; set; }

        /// <summary>
        /// NHibernate builds loaded rows through this parameterless constructor.
        /// </summary>
        public HistoryRecentEvent()
        {
        }

        public HistoryRecentEvent(DateTime instant, string description)
        {
            Instant = instant;
            Description = description;
        }
    }
}
