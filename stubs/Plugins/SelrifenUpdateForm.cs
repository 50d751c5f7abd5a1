// Stand-in for the updater's UI library (Selrifen.UpdateForm.Center/Hardware, Selrifen.LauncherForm.Center,
// Selrifen.Update.Common): prefab loading, the launcher that brings up UIUpdateForm (and hides it once the game's scenes run), a device id, a position tween.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Selrifen.UpdateForm.Center;
using Selrifen.UpdateForm.Form;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrifen.UpdateForm.Center
{
    public static class UpdateCenter
    {
        public static GameObject LoadPrefabFromResources(string path, string name)
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
            go.name = name;
            return go;
        }

        public static void AddChild(GameObject parent, GameObject child)
        {
            if (parent != null)
            {
                child.transform.SetParent(parent.transform);
            }
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.transform.localScale = Vector3.one;
        }
    }

    public static class SUGUITools
    {
        public static T AddMissingComponent<T>(GameObject go) where T : Component
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }
            return comp;
        }
    }
}

namespace Selrifen.UpdateForm.Hardware
{
    public static class HardwareManager
    {
        public static string GetMacOrImeiOrIdfa()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
        }
    }
}

namespace Selrifen.LauncherForm.Center
{
    // Sits on the update root and brings up its "UIUpdateForm" child, which runs the update check.
    public class LauncherCenter : MonoBehaviour
    {
        private void Awake()
        {
            Transform form = transform.Find("UIUpdateForm");
            if (form == null)
            {
                form = new GameObject("UIUpdateForm").transform;
                form.SetParent(transform);
            }
            SUGUITools.AddMissingComponent<UIUpdateForm>(form.gameObject);
            mBootScene = SceneManager.GetActiveScene().name;
        }

        // the update flow ends by loading the game's first scene: from then on the game's own screens and back key take over
        private void Update()
        {
            if (SceneManager.GetActiveScene().name != mBootScene)
            {
                UIUpdateForm.Close();
                enabled = false;
            }
        }

        private string mBootScene;
    }
}

namespace Selrifen.Update.Common
{
    // Moves its object's local position to a target over a duration, then calls Callback once.
    public class MyTweenPosition : MonoBehaviour
    {
        private Vector3 _from;
        private Vector3 _to;
        private float _duration;
        private float _time;

        public Action Callback { get; set; }

        public static MyTweenPosition Create(GameObject go, Vector3 pos, float duration)
        {
            MyTweenPosition tween = SUGUITools.AddMissingComponent<MyTweenPosition>(go);
            tween._from = go.transform.localPosition;
            tween._to = pos;
            tween._duration = duration;
            tween._time = 0f;
            tween.Callback = null;
            tween.enabled = true;
            return tween;
        }

        private void Update()
        {
            _time += Time.deltaTime;
            float f = _duration > 0f ? Mathf.Clamp01(_time / _duration) : 1f;
            transform.localPosition = Vector3.Lerp(_from, _to, f);
            if (f >= 1f)
            {
                enabled = false;
                if (Callback != null)
                {
                    Callback();
                }
            }
        }
    }
}
