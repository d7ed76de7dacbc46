/*
 * Wraps a System.Drawing Color. The Color is persisted only through a private HTMLColor string
 * that ColorTranslator converts in both directions.
 */
using System;
using NHibernate.Mapping.Attributes;
using System.Drawing;

namespace CalviNor.RiskManagement.Domain
{
    [ClassAttribute(DynamicUpdate = true)]
    public class RiskLevelColor
    {

        private long id;


        [IdAttribute(Name = "ID")]
        [GeneratorAttribute(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Not mapped; gives the same text as ToString.
        /// </summary>
        public virtual String ColorName
        {
            get { return Color.Name; }

        }

        /// <summary>
        /// Not mapped itself; it is saved and restored through HTMLColor.
        /// </summary>
        private Color color;
        public virtual Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// The only mapped column. ColorTranslator writes a non-named color such as FromArgb(255,
        /// 0, 128) as "#FF0080", so alpha is not kept.
        /// </summary>
        [PropertyAttribute]
        private String HTMLColor
        {
            set
            {
                Color = ColorTranslator.FromHtml(value);
            }
            get
            {
                return ColorTranslator.ToHtml(Color);
            }
        }

        public RiskLevelColor()
        {
        }

        public RiskLevelColor(Color Color)
        {
            this.Color = Color;
        }

        public override string ToString()
        {
            return Color.Name;
        }

    }
}
