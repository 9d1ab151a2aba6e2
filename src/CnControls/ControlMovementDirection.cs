/*
 * Movement axis flags; Both is 3, Horizontal | Vertical, so checks for either bit succeed on it.
 */
using System;

namespace CnControls
{
    [Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = 3,
    }
}
