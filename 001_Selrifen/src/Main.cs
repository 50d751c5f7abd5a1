/*
 * Loads the update UI root prefab from Resources as "[UpdateRoot]", keeps it across scene loads,
 * hands it to UpdateCenter.AddChild and makes sure it has a LauncherCenter component.
 */
using Selrifen.LauncherForm.Center;
using Selrifen.UpdateForm.Center;
using UnityEngine;

public class Main : MonoBehaviour
{
	private void Awake()
	{
		GameObject gameObject = UpdateCenter.LoadPrefabFromResources("Default/UpdateUI/UIRoot", "[UpdateRoot]");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		UpdateCenter.AddChild(null, gameObject);
		SUGUITools.AddMissingComponent<LauncherCenter>(gameObject);
	}
}
