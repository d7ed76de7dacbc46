/*
 * Maps a pattern and its factor rows with NHibernate attributes. Each PatternDataValue row carries
 * the PATTERN_ID column through its Pattern reference, and the pattern's DataValues bag is read
 * back through that same column.
 */
using System.Collections.Generic;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A named list of factors (by hour, weekday or month) that shapes a series.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class Pattern
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        /// <summary>
        /// Inverse means the link is written only from PatternDataValue.Pattern, so a value added
        /// here must also have its Pattern set. all-delete-orphan saves and deletes values with the
        /// pattern and deletes a value dropped from the list.
        /// </summary>
        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "PATTERN_ID")]
        [OneToMany(ClassType = typeof(PatternDataValue))]
        public virtual IList<PatternDataValue> DataValues { get; set; }

        public Pattern()
        {
            // A new pattern starts with an empty list, never null, so values can be added before
            // it is first saved.
            DataValues = new List<PatternDataValue>();
        }
    }

    [Class(DynamicUpdate = true)]
    public class PatternDataValue
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual double Factor { get; set; }

        [ManyToOne(Column = "PATTERN_ID")]
        public virtual Pattern Pattern { get; set; }
    }
}
