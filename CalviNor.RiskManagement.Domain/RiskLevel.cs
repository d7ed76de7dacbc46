/*
 * Defines a named, numbered level inside a RiskType, with a mandatory color that is loaded
 * eagerly. ToString gives the name, and CompareTo sorts by name rather than by Level.
 */
using System;
using NHibernate.Mapping.Attributes;
using System.Drawing;

namespace CalviNor.RiskManagement.Domain
{
    [ClassAttribute(DynamicUpdate = true)]
    public class RiskLevel : IComparable
    {
        private long id;
        private int level;
        private string name;
        private RiskLevelColor color;
        private RiskType riskType;

        [IdAttribute(Name = "ID")]
        [GeneratorAttribute(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        [PropertyAttribute]
        public virtual int Level
        {
            get { return level; }
            set { level = value; }
        }

        [PropertyAttribute]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Not-null and loaded eagerly, so a level's color is available once the level itself is
        /// loaded.
        /// </summary>
        [ManyToOneAttribute(Column = "RISKLEVELCOLOR_ID", NotNull = true, Lazy = NHibernate.Mapping.Attributes.Laziness.No)]
        public virtual RiskLevelColor Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Shares the RISKTYPELIST_ID column with the key of RiskType.RiskLevels, an inverse bag,
        /// so this property writes the link. RiskType.AddNewStateLevel sets it.
        /// </summary>
        [ManyToOneAttribute(Column = "RISKTYPELIST_ID", NotNull = true)]
        public virtual RiskType RiskType
        {
            get { return riskType; }
            set { riskType = value; }
        }

        public RiskLevel()
        {
        }

        /// <summary>
        /// Does not set RiskType, which is not-null, so the level must be added to a RiskType
        /// before saving.
        /// </summary>
        public RiskLevel(String name, int level, RiskLevelColor color)
        {
            this.Name = name;
            this.Level = level;
            this.Color = color;
        }

        public override string  ToString()
        {

            return Name;
        }

        #region IComparable Members

        /// <summary>
        /// Orders by Name, not Level: "High" sorts before "Low" whatever their numbers. A
        /// non-RiskLevel argument throws InvalidCastException, and a null argument or Name throws
        /// NullReferenceException.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            return Name.CompareTo(((RiskLevel)obj).Name);
        }

        #endregion
    }
}
