/*
 * Declares an empty Object subtype with no members of its own.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class LodMesh : Object {
    }
}
