/*
 * Serializable list of Node objects that adds no members of its own.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common.Models
{
    [Serializable]
    public class Nodes : List<Node>
    {
    }
}
