// Stand-in for the MagicGradients package (not served here): GradientCollection, the gradients a GradientView draws.
using System.Collections.Generic;

namespace MagicGradients
{
    /// <summary>The gradients a GradientView shows, first at the back.</summary>
    public class GradientCollection
    {
        public IList<LinearGradient> Gradients { get; } = new List<LinearGradient>();
    }
}
