/*
 * Adds or overwrites one attribute on a SecurityElement, assigning the changed table back through
 * the Attributes setter.
 */
using UnityEngine;
using System.Security;

public static class SecurityElementEx
{
	public static void SetAttribute(this SecurityElement se, string name, string value)
	{
		if(se.Attributes == null) se.AddAttribute(name, value);
		else {
			var attrs = se.Attributes;
			attrs[name] = value;
			se.Attributes = attrs;
		}
	}
}
