/*
 * Serializable color whose ColorSource always reports the BS entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class BSColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.BS; }
        }
    }
}
