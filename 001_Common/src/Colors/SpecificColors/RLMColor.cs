/*
 * Serializable color whose ColorSource always reports the RLM entry of KnownColorEnum.
 */
using System;

namespace Common.Colors.SpecificColors
{
    [Serializable]
    public class RLMColor : BaseColor
    {
        public override KnownColorEnum ColorSource
        {
            get { return KnownColorEnum.RLM; }
        }
    }
}
