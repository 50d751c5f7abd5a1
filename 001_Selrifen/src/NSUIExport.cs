using UnityEngine;

/// <summary>
/// UI 类功能，需要配合NSUIControl使用
///
/// 可以避免使用下面代码
///      myImage = transform.FindChild("You/GameObject/Image").GetComponent<Image>();
///      myText = transform.FindChild("You/GameObject/Text").GetComponent<Text>();
///      var button = transform.FindChild("You/GameObject/Button").GetComponent<Button>();
///
///   而能使用
///        myImage_NSUIExport.myValue
///        myText_NSUIExport.myValue
///        button.GetComponent<Button>();
/// 
/// </summary>

public class NSUIExport : MonoBehaviour {
	
}
