// Stand-in for Unity's canvas, renderer, animation, particle and audio components: they keep their values readable and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv1;
    }

    public class TextGenerator { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class CanvasRenderer : Component
    {
        public void SetMesh(Mesh mesh) { }
        public void DisableRectClipping() { }
    }

    public static class RectTransformUtility
    {
        // Screen space is taken as world x/y (an overlay canvas); the camera is not used.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1;
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters[name] = false; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    public class Animation : Behaviour { }

    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled { get; set; } = true;
        public Material material
        {
            get { if (m_Material == null) m_Material = new Material(Shader.Find("Sprites/Default")); return m_Material; }
            set { m_Material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5;
    }

    public class ParticleSystem : Component
    {
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5;
        public float playbackSpeed { get; set; } = 1;
        public uint randomSeed { get; set; }
        public void Play() { }
        public void Clear() { }
        public void Simulate(float t) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        // Nothing is heard; a clip counts as playing from Play until Stop.
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }
}
