/*
 * Serializable color whose ColorSource always reports the FS entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class FSColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.FS; }
        }
    }
}
