/*
 * Serializable color whose ColorSource always reports the P3 entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class P3Color : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.P3; }
        }
    }
}
