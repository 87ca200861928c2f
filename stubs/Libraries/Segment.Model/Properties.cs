// Stand-in for Segment.Model.Properties of the Segment analytics library: the named values sent with a
// tracked event.
using System.Collections.Generic;

namespace Segment.Model
{
    public class Properties : Dictionary<string, object>
    {
    }
}
