/*
 * Serializable color whose ColorSource always reports the Testors entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class TestorsColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Testors; }
        }
    }
}
