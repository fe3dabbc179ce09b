/*
 * Serializable color whose ColorSource always reports the Reaper entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class ReaperColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.Reaper; }
        }
    }
}
