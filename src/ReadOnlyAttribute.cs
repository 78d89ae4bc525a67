/*
 * An empty property attribute that can tag serialized fields; it carries no data or logic of its
 * own.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute { }
