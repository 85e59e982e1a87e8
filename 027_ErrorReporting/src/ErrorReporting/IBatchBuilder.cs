/*
 * Turns a list of queued actions into one batch for sending.
 */
using System.Collections.Generic;
using Segment.Model;

namespace ErrorReporting
{
    internal interface IBatchBuilder
    {
        ActionBatch CreateBatch(List<BaseAction> actions);
    }
}
