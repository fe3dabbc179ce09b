/*
 * XML root holding every color line; after loading, BuildSearchIndex must run once so that each
 * line can answer filter matches.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.Colors
{
    [XmlRoot("ColorLines")]
    public class ColorLines
    {
        private List<ColorLine> collectedColorLines = new List<ColorLine>();

        [XmlArray("ColorLine")]
        public List<ColorLine> CollectedColorLines
        {
            get
            {
                return collectedColorLines;
            }
            set
            {
                collectedColorLines = value;
            }
        }

        /// <summary>
        /// Calling this again appends duplicate keywords to each line's index, since ColorLine
        /// never clears it.
        /// </summary>
        public void BuildSearchIndex()
        {
            foreach (ColorLine colorLine in CollectedColorLines)
            {
                colorLine.BuildSearchIndex();
            }
        }

    }
}
