/*
 * Signature for callbacks told which action failed and the exception that caused it.
 */
using System;
using Segment.Model;

namespace Segment
{
    public delegate void FailedHandler(BaseAction action, Exception e);
}
