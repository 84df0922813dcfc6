/*
 * A set of strings, used for the tag sets that JackUtils.FindInCastHits takes.
 */
using System.Collections.Generic;

public class StringSet : HashSet<string>
{
}
