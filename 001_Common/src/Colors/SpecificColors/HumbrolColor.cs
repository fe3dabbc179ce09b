/*
 * Serializable color whose ColorSource always reports the Humbrol entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class HumbrolColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Humbrol; }
        }
    }
}
