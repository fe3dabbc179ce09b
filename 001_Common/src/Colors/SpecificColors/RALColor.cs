/*
 * Serializable color whose ColorSource always reports the RAL entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class RALColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.RAL; }
        }
    }
}
