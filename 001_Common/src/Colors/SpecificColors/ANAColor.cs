/*
 * Serializable color whose ColorSource always reports the ANA entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class ANAColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.ANA; }
        }
    }
}
