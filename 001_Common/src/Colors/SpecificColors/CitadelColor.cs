/*
 * Serializable color whose ColorSource always reports the Citadel entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class CitadelColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Citadel; }
        }
    }
}
