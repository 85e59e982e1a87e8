/*
 * Signature for callbacks told which action was flushed successfully.
 */
using Segment.Model;

namespace Segment
{
    public delegate void SucceededHandler(BaseAction action);
}
