/*
 * Serializable color whose ColorSource always reports the Revell entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class RevellColor:BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Revell; }
        }
    }
}
