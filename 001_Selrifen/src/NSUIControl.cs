using UnityEngine;

/// <summary>
/// UI 类功能，目前不可用，因为整个uiprefab将被编码
/// ------目前不可用
/// 
/// </summary>

public class NSUIControl : MonoBehaviour {
	
}
