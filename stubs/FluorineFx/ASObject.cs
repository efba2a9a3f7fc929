/*
 * Stand-in for the FluorineFx library: an anonymous (or dynamic) ActionScript object as read from
 * AMF. Keys are the member names; reading a missing key throws KeyNotFoundException, as callers rely on.
 */
using System.Collections.Generic;

namespace FluorineFx
{
    public class ASObject : Dictionary<string, object>
    {
        /// <summary>Class alias of a typed object the reader has no class for; empty for anonymous objects.</summary>
        public string TypeName = "";
    }
}
