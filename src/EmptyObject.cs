/*
 * An empty internal class with only a parameterless constructor.
 */
using UnityEngine;

internal class EmptyObject {
	public EmptyObject() {}
}
