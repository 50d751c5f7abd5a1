/*
 * Holds only static prefix indices and names, so every reader shares one set of values.
 */
using DG.Tweening;
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;
public class EditResourceName : MonoBehaviour
{
    public static int 一级前缀索引;
    public static int 二级前缀索引;
    public static string 当前一级前缀名;
    public static string 前缀名;
}
