/*
 * Class with one private field that maps string keys to string arrays.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ResConfig
{
	private Dictionary<string, string[]> Dic_Value;
}
