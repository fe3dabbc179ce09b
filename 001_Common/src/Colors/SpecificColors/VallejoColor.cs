/*
 * Serializable color whose ColorSource always reports the Vallejo entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class VallejoColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Vallejo; }
        }
    }
}
