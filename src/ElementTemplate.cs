/*
 * Empty subclass of Element that adds no members of its own.
 */
using UnityEngine;

using UI;
using Utils;

public class ElementTemplate : Element
{
}
