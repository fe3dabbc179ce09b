/*
 * XML root "Colors" wrapping a flat list of base colors; the constructor starts the list empty
 * instead of null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.Colors
{
    [XmlRoot("Colors")]
    public class ColorList
    {
        public ColorList()
        {
            this.Colors = new List<BaseColor>();
        }
        public List<BaseColor> Colors { get; set; }
    }
}
