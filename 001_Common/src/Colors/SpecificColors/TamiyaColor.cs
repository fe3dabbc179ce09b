/*
 * Serializable color whose ColorSource always reports the Tamiya entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class TamiyaColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Tamiya; }
        }
    }
}
