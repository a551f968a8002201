/*
 * Handler signature that takes one dequeued item as an untyped object.
 */
using System;

namespace CalneDor.Utils
{
    public delegate void DequeuHandler(Object data);
}
