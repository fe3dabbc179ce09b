/*
 * Serializable color whose ColorSource always reports the Gunze entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class GunzeColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Gunze; }
        }
    }
}
